/// <summary>
/// Twenty-one product identifiers, including money, ticket and time-travel packs; paint is 0 and
/// each later value counts up in declaration order.
/// </summary>
public enum ProductID
{
    paint,
    dyno,
    paintAndDyno,
    ultimate,
    drive,
    moneyAndBonus,
    bonus,
    smallMoney,
    mediumMoney,
    bigMoney,
    veryBigMoney,
    extremeMoney,
    ultimateNEW,
    smallTickets,
    mediumTickets,
    bigTickets,
    timeTravel6h,
    timeTravel1d,
    timeTravel3d,
    timeTravel7d,
    timeTravel14d
}
