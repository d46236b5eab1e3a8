using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every part, staff member, sponsor and building that SaveController builds at load, and
/// the paint job.
/// </summary>
public class StateController : MonoBehaviour {
    private static StateController _instance;
    public static StateController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<StateController>();
            }
            return _instance;
        }
    }

    public Part FTires, FSuspension, Steering, Exhaust, RSuspension, Electronics, RTires, Cooling, Chasis,
        FWing, Fluids, Brakes, Gearbox, RWing, ERS, Aerodynamics, Engine, Turbo, Diffuser;

    public Person FTires1Guy, FSuspension1Guy, Steering1Guy, Exhaust1Guy, RSuspension1Guy, Electronics1Guy, RTires1Guy,
        Cooling1Guy, Chasis1Guy, FWing1Guy, Fluids1Guy, Brakes1Guy, Gearbox1Guy, RWing1Guy, ERS1Guy, Aerodynamics1Guy,
        Engine1Guy, Turbo1Guy;
    public Person FTires2Guy, FSuspension2Guy, Steering2Guy, Exhaust2Guy, RSuspension2Guy, Electronics2Guy, RTires2Guy,
        Cooling2Guy, Chasis2Guy, FWing2Guy, Fluids2Guy, Brakes2Guy, Gearbox2Guy, RWing2Guy, ERS2Guy, Aerodynamics2Guy,
        Engine2Guy, Turbo2Guy;

    public Sponsor S1, S2, S3, S4, S5, S6, S7, S8, S9, S10, S11, S12, S13, S14, S15, S16, S17, S18, S19, S20;

    public PaintGarageBonusBuilding PaintGarage;
    public WindTunnelBonusBuilding WindTunnel;
    public DynoBuilding Dyno;
    public OfficeBuilding Office;
    public GarageBuilding Garage;

    /// <summary>
    /// In Parts order, so AllCarParts[(int)part] is that part.
    /// </summary>
    public List<Part> AllCarParts = new List<Part>();
    /// <summary>
    /// In ID order.
    /// </summary>
    public List<Sponsor> AllSponsors = new List<Sponsor>();
    /// <summary>
    /// In ID order: the first-tier staff, then the second-tier.
    /// </summary>
    public List<Person> AllPeople = new List<Person>();
    /// <summary>
    /// In Buildings order, so AllBuildings[(int)building] is that building.
    /// </summary>
    public List<Building> AllBuildings = new List<Building>();

    public int paintJobNumber;
    /// <summary>
    /// True while tempPaintJobNumber is previewed in the paint shop.
    /// </summary>
    public bool tempPaintJob;
    public int tempPaintJobNumber;

    /// <summary>
    /// The second car comes with the garage's second model. Null-safe, as it is read during load.
    /// </summary>
    public bool HaveTwoCars => Garage != null && Garage.GetModelNumber() > 1;

    public bool CanDriveToPaint => HaveTwoCars && PaintGarage.Level > 0;

    public bool CanDriveToDyno => HaveTwoCars && Dyno.Level > 0;

    public void CreateAllPeople() {
        AllPeople = new List<Person> {
            FTires1Guy, FSuspension1Guy, Steering1Guy, Exhaust1Guy, RSuspension1Guy, Electronics1Guy, RTires1Guy,
            Cooling1Guy, Chasis1Guy, FWing1Guy, Fluids1Guy, Brakes1Guy, Gearbox1Guy, RWing1Guy, ERS1Guy, Aerodynamics1Guy,
            Engine1Guy, Turbo1Guy,
            FTires2Guy, FSuspension2Guy, Steering2Guy, Exhaust2Guy, RSuspension2Guy, Electronics2Guy, RTires2Guy,
            Cooling2Guy, Chasis2Guy, FWing2Guy, Fluids2Guy, Brakes2Guy, Gearbox2Guy, RWing2Guy, ERS2Guy, Aerodynamics2Guy,
            Engine2Guy, Turbo2Guy };
    }

    public void CreateAllSponsors() {
        AllSponsors = new List<Sponsor> { S1, S2, S3, S4, S5, S6, S7, S8, S9, S10, S11, S12, S13, S14, S15, S16, S17, S18, S19, S20 };
    }

    /// <summary>
    /// Also shows each part's model for its loaded level.
    /// </summary>
    public void CreateAllCarParts() {
        AllCarParts = new List<Part> {
            FTires, FSuspension, Steering, Exhaust, RSuspension, Electronics, RTires, Cooling, Chasis,
            FWing, Fluids, Brakes, Gearbox, RWing, ERS, Aerodynamics, Engine, Turbo, Diffuser };
        foreach (Part part in AllCarParts)
            CarModelController.Instance.ChangeModel(part, true);
    }

    /// <summary>
    /// Also shows each building's model for its loaded level.
    /// </summary>
    public void CreateAllBuildings() {
        AllBuildings = new List<Building> { Garage, PaintGarage, Dyno, WindTunnel, Office };
        foreach (Building building in AllBuildings)
            BuildingModelController.Instance.ChangeModel(building, true);
    }

    /// <summary>
    /// Drops the paint shop's preview and shows the car in its own paint again.
    /// </summary>
    public void CancelPaint() {
        tempPaintJob = false;
        CarModelController.Instance.SetPaintJob(true);
    }

    /// <summary>
    /// The prestige reset: every building, part, staff member, sponsor and the paint job back to
    /// where a new game starts, with their models. The garage goes first, so the second car is
    /// gone before the office's level change is raised.
    /// </summary>
    public void Reset() {
        paintJobNumber = SaveController.Instance.defaultPaint;
        tempPaintJob = false;
        foreach (Building building in AllBuildings) {
            building.Level = 0;
            BuildingModelController.Instance.ChangeModel(building, true);
        }
        BuildingModelController.Instance.garageLeft.SetActive(false);
        foreach (Person person in AllPeople)
            person.bought = false;
        foreach (Sponsor sponsor in AllSponsors)
            sponsor.Reset();
        foreach (Part part in AllCarParts) {
            part.Level = 0;
            CarModelController.Instance.ChangeModel(part, true);
        }
        Part.RecalculateTotalSpeedBonus();
    }
}
