/// <summary>
/// Greetings is 0 and End is 37. Inserting a step renumbers every step after it; OpenPartPanel and
/// ClosePartPanel are other names for existing steps, so they take no number.
/// </summary>
public enum TutorialSteps
{
    Greetings,
    ClickGarage,
    ClickCar,
	YouEarned,
    ClickTill450,
    BuyPart,
    ScrollToSeeParts,
    ClickGarageButton,
	GarageDescription,
	LetsSeeYourOffice,
    ClickOffice,
	OfficeDescription,
    ClickSponsors,
    SponsorsDescription,
    ClickHire,
    HireDescription,
    ExitedOffice,
	LetsSeeAero,
	ClickAero,
	AeroDescription,
	ExitedAero,
	LetsSeePaintAndDyno,
    PaintDescription,
    DynoDescription,
	LetsSeeShop,
    ClickShop,
    ShopDescription,
    ExitedShop,
    UpgradeGarage,
	UpgradedGarage,
    OfferedDrive,
    ClickedDrive,
    DriveTutorial1,
    DriveTutorial2,
    Drive,
    DriveEnded,
    TutorialEnded,
	End,
    // The garage's part panel is open from ClickCar (the garage was tapped at ClickGarage) until
    // LetsSeeYourOffice closes it.
    OpenPartPanel = ClickCar,
    ClosePartPanel = LetsSeeYourOffice
}
