/// <summary>
/// Bought once: its first level opens the paint shop (StateController.CanDriveToPaint).
/// </summary>
public class PaintGarageBonusBuilding : Building {
    public override bool CanBeBought => Level == 0 && base.CanBeBought;
}
