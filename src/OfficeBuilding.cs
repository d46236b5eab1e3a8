public class OfficeBuilding : Building {
    /// <summary>
    /// Percentage of the income earned while away: 1 per level. CalculateIncome caps it at 100.
    /// </summary>
    public float CurrentBonus => Level;
}
