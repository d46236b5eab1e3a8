/*
 * Opens a modal help panel chosen by the helpUI value set on the component, taking the title and
 * text from LanguageController. Building, currency and drive topics show fixed text. Each car part
 * fills the shared HELPUI_PART template with that part's Thresholds from StateController. Only the
 * Year topic has an effect: outside a race it marks the year as clicked, and in 2016 with a
 * gearbox level above zero it wires ConfirmReset(true) into the panel.
 */
using UnityEngine;

public class ShowHelpUI : MonoBehaviour {

	/// <summary>
	/// Set per button in the inspector; it alone decides which case of ShowUI runs.
	/// </summary>
	public HelpUIs helpUI;

	public void ShowUI() {
		// Only the part cases and the Year case overwrite this; the fixed-text cases pass their
		// strings directly.
		string body = string.Empty;
		switch (helpUI) {
		case HelpUIs.RP:
			// Every Choice call passes a title, a body, null and two callbacks; in every case but
			// Year both callbacks are empty delegates, so answering the panel changes nothing.
			ModalPanelController.Instance.Choice (LanguageController.Instance.INGAME_RESEARCH_POINTS, LanguageController.Instance.HELPUI_RESEARCH_POINTS, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Money:
			ModalPanelController.Instance.Choice (LanguageController.Instance.INGAME_MONEY, LanguageController.Instance.HELPUI_MONEY, null,
				delegate{},
				delegate{});
			break;
		// The title reuses the building-upgrade label key.
		case HelpUIs.Garage:
			ModalPanelController.Instance.Choice (LanguageController.Instance.BUILDING_UPGRADES_GARAGE, LanguageController.Instance.HELPUI_GARAGE, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.WindTunnel:
			ModalPanelController.Instance.Choice (LanguageController.Instance.BUILDING_UPGRADES_WIND_TUNNEL, LanguageController.Instance.HELPUI_WIND_TUNNEL, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Office:
			ModalPanelController.Instance.Choice (LanguageController.Instance.BUILDING_UPGRADES_OFFICE, LanguageController.Instance.HELPUI_OFFICE, null,
				delegate{},
				delegate{});
			break;
		// This is the last fixed-text topic; the cases after it are car parts built from one
		// template.
		case HelpUIs.Drive:
			ModalPanelController.Instance.Choice (LanguageController.Instance.INGAME_DRIVE, LanguageController.Instance.HELPUI_DRIVE, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.FTires:
			// One HELPUI_PART template serves every part, so its placeholders must fit what each
			// part's Thresholds supplies to string.Format, or the call throws a FormatException.
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.FTires.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_FTIRES, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.FSus:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.FSuspension.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_FSUS, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Steering:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Steering.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_STEERING, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Exhaust:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Exhaust.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_EXHAUST, body, null,
				delegate{},
				delegate{});
			break;
		// Front and rear parts are separate enum values with separate state members and title
		// keys.
		case HelpUIs.RSus:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.RSuspension.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_RSUS, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Electronics:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Electronics.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_ELECTRONICS, body, null,
				delegate{},
				delegate{});
			break;
		// The enum value is spelled RTies but reads StateController's RTires and the RTIRES title
		// key.
		case HelpUIs.RTies:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.RTires.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_RTIRES, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Cooling:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Cooling.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_COOLING, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Chassis:
			// The state member is spelled Chasis, while the title key uses CHASSIS.
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Chasis.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_CHASSIS, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.FWing:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.FWing.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_FWING, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Fluids:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Fluids.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_FLUIDS, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Brakes:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Brakes.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_BRAKES, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Gearbox:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Gearbox.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_GEARBOX, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.RWing:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.RWing.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_RWING, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.ERS:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.ERS.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_ERS, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Aerodynamics:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Aerodynamics.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_AERODYNAMICS, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Engine:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Engine.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_ENGINE, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Turbo:
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Turbo.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_TURBO, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Diffuser:
			// Every part case follows the same three steps: format the template with its
			// Thresholds, choose its title key, then call Choice.
			body = string.Format (LanguageController.Instance.HELPUI_PART, StateController.Instance.Diffuser.Thresholds);
			ModalPanelController.Instance.Choice (LanguageController.Instance.CAR_UPGRADE_PANEL_DIFFUSER, body, null,
				delegate{},
				delegate{});
			break;
		case HelpUIs.Year:
			// While racing or driving to a race the click is ignored: no panel opens and
			// ClickedYear is left unchanged.
			if (GameController.Instance.gameState != GameState.Race && GameController.Instance.gameState != GameState.DriveToRace) {
				// Set before the panel opens, so the click is recorded even when no text matches
				// the year.
				GameController.Instance.ClickedYear = true;
				// Starts as a no-op, so the panel's last callback does nothing unless the 2016
				// branch below replaces it.
				UnityEngine.Events.UnityAction yes = delegate {};
				// Example: in 2016 with Gearbox level 0 the panel shows HELPUI_YEAR2016NO with no
				// action; at level 1 the next branch applies instead.
				if (GameController.Instance.year == 2016 && StateController.Instance.Gearbox.Level == 0) {
					body = LanguageController.Instance.HELPUI_YEAR2016NO;
				} else if (GameController.Instance.year == 2016 && StateController.Instance.Gearbox.Level > 0) {
					body = LanguageController.Instance.HELPUI_YEAR2016YES;
					// This is the only callback here that does anything: it calls
					// ConfirmReset(true) when the panel invokes its last callback.
					yes = delegate {
						GameController.Instance.ConfirmReset(true);
					};
				} else if (GameController.Instance.year == 2017) {
					// 2017 gets text only; years other than 2016 and 2017 leave body as it was
					// first set.
					body = LanguageController.Instance.HELPUI_YEAR2017;
				}
				// The title is the year number itself; for example, 2016 shows as "2016".
				ModalPanelController.Instance.Choice (GameController.Instance.year.ToString(), body, null,
					delegate{},
					yes);
			}
			break;
		// Enum values without a case open no panel.
		default:
			break;
		}
	}
}
