/*
 * Each test starts a run with NewGame or Armed, feeds input and scene commands as strings to Do,
 * and lets the engine advance by frames or seconds. It then reads the results back from the game
 * core, from scene objects got through Commands.Find, and from the text dumps Show returns.
 * Persistence is checked with SaveAndContinue: each test then reads the garage slot, the raft or
 * the core again from its result instead of reusing what it held before. Each test ends by
 * asserting that the engine loop counted no exception, so an error thrown inside a frame fails the
 * test even when the checked state looks right.
 */
using A_Core;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 25-28: vehicles and garage, raft, world map, places and travel, world props; all on the
    // start's world 1 and its zone scene, through the start's commands.
    public class WorldTests : EngineTest
    {
        /// <summary>
        /// Counts CarParts in the global resources, passing null as the first argument. The zone
        /// theory compares this count with its expected part yield as an absolute number, not as a
        /// difference, so the count must be zero before a car is taken apart or delivered.
        /// </summary>
        static int Parts(A_GameCore core) => core.UI.GlobalResources.GetItemCouns(null, GameData.CarParts);

        [Fact]
        public void FoundCarIsDrivenLeftStoredAndDrivenOutOfTheGarageAndKeptAfterContinue()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // Show's dump quotes its labels, so the prompt is matched together with its quotes;
            // this tells the label apart from other text that merely contains the words.
            Do("look FoundCar/EnterInteract");
            Assert.Contains("\"ENTER VEHICLE\"", Show("UI_Interact"));
            // The 60 frames let the car's entry finish before CurVehicle is read; the engine must
            // already be running afterwards.
            Do("button PrimaryAction", "frames 60");
            A_VehicleMain car = core.CurVehicle;
            Assert.Equal("FoundCar", car.name);
            Assert.True(car._controller.engineRunning);
            float fuel = car._controller.fuelTank;
            // Throttle is held for 60 frames and then released. The car must end beyond 20 on z
            // and have burned fuel, and the message reports the position if the distance check
            // fails.
            Do("axis Vertical 1", "frames 60", "axis Vertical 0");
            Assert.True(car.transform.position.z > 20f, "driven to " + car.transform.position);
            Assert.True(car._controller.fuelTank < fuel);
            Assert.Contains("CAR_FUEL", Show("CAR_UI_CANVAS"));
            Do("key M", "frames 60");   // the player's scripts run on while it drives: the map opens
            Assert.True(core.WORLD_MAP._active);
            Do("button Cancel", "frames 60");

            // On leaving, the player is put exactly at the car's first exit point, not merely near
            // it.
            Do("button SecondaryAction", "frames 5");
            Assert.Null(core.CurVehicle);
            Assert.Equal(car.ExitPoint[0].transform.position, core.PLAYER.transform.position);
            // The same SecondaryAction input, aimed at the parked car, stores it instead of
            // leaving it. Storing destroys the scene object, which is why the next check uses
            // Unity's overloaded == null instead of Assert.Null: a destroyed object compares equal
            // to null while the reference itself is still set.
            Do("look FoundCar/EnterInteract", "button SecondaryAction", "frames 5");   // store it in the garage
            Assert.True(car == null);
            // The stored car lands in garage slot 1, the same index the purchase test checks.
            A_GarageSlots slot = core.GARAGE._garageSlots[1];
            Assert.Equal(GameData.Car.ID, slot.SAVE_CAR_ID);

            // Once the door is used, the stored car exists again as Car(Clone) under GarageSlot1,
            // and its prompt changes from ENTER VEHICLE to DRIVE.
            Do("look GarageDoor", "button PrimaryAction", "frames 30", "look GarageSlot1/Car(Clone)/EnterInteract");
            Assert.Contains("\"DRIVE\"", Show("UI_Interact"));
            // After the car is driven out, the current vehicle must be the slot's own script, and
            // the underground flag must be cleared.
            Do("button PrimaryAction", "frames 60", "axis Vertical 1", "frames 30", "axis Vertical 0", "frames 5");
            Assert.Same(slot.VehicleScript, core.CurVehicle);
            Assert.False(core._PlayerInUndeground);
            // The position and fuel are taken after the drive out, so that the reload has to
            // restore a moved, partly used car; both are compared within 0.01.
            Vector3 at = slot.VehicleGO.transform.position;
            float gas = slot.VehicleScript._controller.fuelTank;

            slot = SaveAndContinue().GARAGE._garageSlots[1];
            Assert.True((at - slot.VehicleGO.transform.position).magnitude < 0.01f);
            Assert.Equal(gas, slot.VehicleScript._controller.fuelTank, 0.01f);
            Assert.True(slot.Active);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void FuelCanIsPouredIntoACarAndFilledAgainAtTheGasPump()
        {
            NewGame();
            var car = Commands.Find("FoundCar").GetComponent<A_VehicleMain>();
            A_Item can = Commands.Find("FuelCan").GetComponent<A_Item>(), pump = Commands.Find("GasPump").GetComponent<A_Item>();
            float tank = car._controller.fuelTank, fuel = pump.CurCapacity;
            // SecondaryAction picks the can up. Looking at the car's fuel point is then enough for
            // the REFILL prompt to appear.
            Do("look FuelCan", "button SecondaryAction", "frames 30", "look FoundCar/Fuel", "frames 10");
            Assert.Contains("REFILL", Show("UI_Interact"));
            // Holding the action for 60 frames moves exactly 5 units into the tank and leaves the
            // can at 0, so the can holds 5 units at the start. The pump then refills the can to 5
            // and loses 5 from its own capacity.
            Do("hold PrimaryAction 60", "frames 10");
            Assert.Equal(tank + 5f, car._controller.fuelTank, 0.01f);
            Assert.Equal(0f, can.CurCapacity);
            Do("look GasPump", "frames 10");
            Assert.Contains("GETGAS", Show("UI_Interact"));
            Do("hold PrimaryAction 60", "frames 10");
            Assert.Equal(5f, can.CurCapacity);
            Assert.Equal(fuel - 5f, pump.CurCapacity, 0.01f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CarIsNotLeftWhileItsExitPointIsBlocked()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // The enter command places a Car(Clone) in the exit point's trigger, which blocks it.
            // Leaving is then refused with a warning, and the car stays current until the leave
            // command clears the trigger.
            Do("look FoundCar/EnterInteract", "button PrimaryAction", "frames 60", "enter FoundCar/ExitPoint Car(Clone)", "button SecondaryAction", "frames 5");
            Assert.Equal("FoundCar", core.CurVehicle.name);
            Assert.Contains("LEAVE THE CAR", Show("WarningGO_text"));
            Do("leave FoundCar/ExitPoint Car(Clone)", "button SecondaryAction", "frames 5");
            Assert.Null(core.CurVehicle);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData("ScrapZone", "Car(Clone)", "DISASSEMBLE THIS VEHICLE?", 4, 0)]   // the broken starting car taken apart
        [InlineData("SellZone", "Truck", "SELL THIS VEHICLE?", 0, 0)]             // a delivery truck cannot be sold: it stays
        [InlineData("DeliveryZone", "Truck", "DELIVER THIS CAR TO THIS PLACE?", 4, 1)]   // delivered: its parts and a perk point
        public void CarDrivenIntoAZoneIsTakenApartRefusedOrDeliveredOnTheNoticesYes(string zone, string carName, string question, int parts, int perks)
        {
            // Both Truck rows need Armed, because their truck only appears once the outpost has
            // been liberated.
            A_GameCore core = carName == "Truck" ? Armed() : NewGame().GAME_CORE;
            if (carName == "Truck")   // a liberated outpost gives its truck, whose tutorial shows before its prompt
            {
                Liberate("Outpost");
                Do("look Truck/EnterInteract");
                Assert.Contains("Title \"DeliveryTruck\"", Show("Tutorial"));
                Do("button Cancel", "frames 60", "look");
            }
            // Perk points are read after the liberation, so the check counts only the delivery's
            // perk point, not the liberation's.
            int perkPoints = core.PlayerStats.SKILLS.PerkPoints;
            Do("look " + carName + "/EnterInteract", "button PrimaryAction", "frames 60", "enter " + zone + " " + carName);
            Assert.Contains(question, Show("ConfirmNotify/Notify_Container"));
            A_VehicleMain car = core.CurVehicle;
            Do("call YES A_ConfirmNotify.ClickNotifyYES", "frames 5");
            Assert.DoesNotContain(question, Show("ConfirmNotify"));   // the notice, title and all, hidden again
            // The parts column works as a flag as well: a positive yield means the car was used up
            // and must compare equal to null. The sell row, with 0 parts, keeps the truck and must
            // show the CANNOT BE SOLD warning instead.
            Assert.Equal(parts > 0, car == null);
            Assert.Equal(parts, Parts(core));
            Assert.Equal(perkPoints + perks, core.PlayerStats.SKILLS.PerkPoints);
            if (parts == 0) Assert.Contains("CANNOT</color> BE <color=#AA0003>SOLD", Show("WarningGO_text"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(false)]   // no credits: refused
        [InlineData(true)]    // the found car sold first: the dealer's car is paid and delivered to the garage
        public void CarIsBoughtIntoTheGarageForItsPrice(bool sellFirst)
        {
            A_GameCore core = NewGame().GAME_CORE;
            // Selling the found car here is the only source of credits for the purchase.
            if (sellFirst) Do("look FoundCar/EnterInteract", "button PrimaryAction", "frames 60", "enter SellZone FoundCar", "call A_ConfirmNotify.ClickNotifyYES", "frames 5");
            int credits = core.PlayerStats.GetCredits();
            Do("look CarShop", "button SecondaryAction", "frames 5");
            // The dealer's car costs 300. Without credits nothing is paid, the shop object stays
            // active and the warning mentions CREDITS. After a purchase the shop is switched off
            // and slot 1 holds the car.
            Assert.Equal(sellFirst ? credits - 300 : credits, core.PlayerStats.GetCredits());
            Assert.Equal(sellFirst, core.GARAGE._garageSlots[1].VehicleGO != null);
            Assert.Equal(!sellFirst, Commands.Find("CarShop").activeSelf);
            if (!sellFirst) Assert.Contains("CREDITS", Show("WarningGO_text"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void EnemyCarChasesItsTargetItsDriversGetOutAndAreFoughtAndTheCarIsTaken()
        {
            A_GameCore core = Armed();
            // Entering the zone puts this car into the environment's list of enemy car AIs. Before
            // running, the car must start beyond -60 on z with a driver.
            Do("enter EnemyCarZone", "frames 10");
            var ai = Commands.Find("EnemyCar").GetComponent<A_VehicleAI>();
            Assert.Contains(ai, core.ENV.ENEMY_CAR_AI);
            Assert.True(ai.transform.position.z > -60f && ai._ai._haveDriver, "the car at " + ai.transform.position);
            RunSeconds(2);
            // 30 m from its target its drivers get out beside it and the car stops.
            Assert.False(ai._ai._haveDriver);
            Assert.False(ai._vehicle._controller.engineRunning);
            Assert.InRange(ai.transform.position.z, -31f, -29f);
            Assert.Equal(2, ai._spawnEnemy._spawned.Count);   // its two drivers (the count leaves out _max)
            // Each driver is placed exactly 3 units along x from the car, not at random around it.
            Assert.All(ai._spawnEnemy._spawned, d => Assert.Equal(ai.transform.position + new Vector3(3f, 0f, 0f), d.transform.position));
            // Up to three attack rounds are run, each holding Attack for 90 frames and then
            // waiting 60. The loop stops early once the car reports it has no drivers left.
            for (int i = 0; i < 3 && ai._haveDrivers; i++) Do("look Driver(Clone)", "hold Attack 90", "frames 60");
            Assert.All(ai._spawnEnemy._spawned, d => Assert.True(d == null || d.CurrentHealth <= 0f));
            Do("look EnemyCar/EnterInteract");
            Assert.Contains("\"ENTER VEHICLE\"", Show("UI_Interact"));
            // Once its drivers are beaten, the car leaves the AI list and offers the same enter
            // prompt as the found car.
            Assert.DoesNotContain(ai, core.ENV.ENEMY_CAR_AI);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RaftRunsItsEngineUntilTheFuelIsOutSailsSteersClimbsStopsOnTheGroundAndIsKept()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_RaftMovement raft = core.Raft;
            Do("look Helm", "look RaftEngine", "look Helm", "button PrimaryAction", "frames 60", "look RaftEngine");   // the helm faced again after the engine
            Assert.True(core.PlayerStats.inRaft);
            Assert.Contains("\"START\"", Show("UI_Interact"));
            Do("button PrimaryAction", "frames 90");
            Assert.Equal(A_RaftEnginePowerType.Engine, raft.MOVEMENT);
            Vector3 from = raft.transform.position;
            // Throttle held for 2400 frames must carry the raft more than 100 along z and empty
            // its tank, and an empty tank stops the engine.
            Do("axis Vertical 1", "frames 2400", "axis Vertical 0");
            Assert.True(raft.transform.position.z > from.z + 100f, "raft at " + raft.transform.position);
            Assert.Equal(0f, raft.fuel);
            Assert.False(raft.EngineRun);
            Do("look RaftEngine", "button PrimaryAction", "frames 90");   // an empty tank: it does not start
            Assert.False(raft.EngineRun);

            Do("look Sail", "button PrimaryAction", "frames 120");
            Assert.Equal(A_RaftEnginePowerType.Sail, raft.MOVEMENT);
            Assert.True(Commands.Find("SailOn").activeSelf);
            // Under sail the current speed is exactly MaxSpeedSail, with no gradual speed-up.
            Assert.Equal(raft.MaxSpeedSail, raft.CurSpeed);
            float heading = raft.Waypoint.eulerAngles.y;
            // Steering right for 120 frames must turn the waypoint's heading by between 9 and 11
            // degrees. Holding ShipUp for 60 frames must lift it above 45 on y.
            Do("axis Horizontal 1", "frames 120", "axis Horizontal 0", "hold ShipUp 60");
            Assert.InRange(raft.Waypoint.eulerAngles.y - heading, 9f, 11f);
            Assert.True(raft.Waypoint.position.y > 45f);

            // Moving the hull into a terrain chunk sets the terrain-hit flag, and from then on the
            // raft stays put.
            Do("enter Hull TerrainChunk");
            Assert.True(raft.getHitFromTerrain);
            Vector3 stopped = raft.Waypoint.position;
            Do("frames 180");   // on the ground it stays stopped
            Assert.True((raft.Waypoint.position - stopped).magnitude < 0.01f, "raft at " + raft.Waypoint.position);

            // After the reload, the raft's transform must equal the waypoint position recorded on
            // the ground, exactly, and the root building piece must exist again.
            raft = SaveAndContinue().Raft;
            Do("frames 30");
            Assert.Equal(stopped, raft.transform.position);
            Assert.Equal("RaftRoot(Clone)", raft.RAFT_Root_BuildingPiece.name);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PlacesAreFoundTheOutpostLiberatedWithItsRewardsShownOnTheMapAndKept()
        {
            A_GameCore core = Armed();
            // Three places are entered, but only two count as explored place records. The garage
            // is checked through its map icon at (0, 45) instead.
            Do("enter GarageIcon", "enter GasStation", "enter Outpost");
            Assert.Contains(core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_MAP_ICONS, i => i.TYPE == _worldMapIconType.Garage && i.POS == new Vector2(0f, 45f));
            Assert.Equal(2, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA.FindAll(p => p.EXPLORED).Count);
            int credits = core.PlayerStats.GetCredits(), perks = core.PlayerStats.SKILLS.PerkPoints;

            Liberate("Outpost");
            // Liberation gives 100 credits. The perk total rises by 4, split between the
            // liberation and the first-kill milestone.
            Assert.Equal(credits + 100, core.PlayerStats.GetCredits());
            Assert.Equal(perks + 3 + 1, core.PlayerStats.SKILLS.PerkPoints);   // its liberation's and the first kill's milestone's
            Assert.True(Commands.Find("Outpost/Cleared").activeSelf);
            Assert.Matches("UI_Fuel \"<color=#\\w+>\\(!\\)</color> - Daily Cost 1\"", Show("OutpostBoard"));   // the gas station is held: no fuel

            Do("key M", "frames 30");
            Assert.True(core.WORLD_MAP._active);
            foreach (var type in new[] { _worldMapIconType.Garage, _worldMapIconType.GasStation, _worldMapIconType.Outpost })
                Assert.Contains(core.WORLD_MAP.Active_MAP_Icons_Rect, i => i.TYPE == type);
            Assert.Contains("UI_Resource_Rewards \"None - Outposts not have all income...\"", Show("WorldMap"));
            // A fully transparent colour in the icon dump would mean an icon got no colour from
            // the UI.
            Assert.DoesNotContain("RGBA(0.000, 0.000, 0.000, 0.000)", Show("MAP_ICONs_CONTAINER"));   // the icons in the UI's colours
            Do("call ICO_Garage(Clone) A_WorldMapIcon_UI.Select");
            Assert.Contains("INFO_Title \"Garage\"", Show("WorldMap"));
            Do("button Cancel", "frames 30");

            core = SaveAndContinue();
            Assert.True(Commands.Find("Outpost").GetComponent<A_WorldPOIProgress>().DONE);
            Assert.True(Commands.Find("Outpost/Cleared").activeSelf);
            // After the reload there must be exactly one record for the outpost, so loading the
            // save must not add a duplicate.
            Assert.Single(core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA, p => p.ID == GameData.Outpost.ID);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData("Outpost", "Outpost", "HAS NOT YET BEEN")]   // the outpost has no fuel while the gas station is held
        [InlineData("Outpost", "GasStation Outpost", "")]        // both liberated: flown to the outpost's helipad
        [InlineData("GasStation", "", "YOU")]                    // the helipad the player stands at
        public void HelipadFliesToAnotherWhoseOutpostHasFuel(string target, string liberated, string warning)
        {
            // Armed is only needed in the rows that liberate places.
            A_GameCore core = liberated != "" ? Armed() : NewGame().GAME_CORE;
            Assert.Same(Commands.Find("ZoneScript").GetComponent<A_ZoneSpecificScript>(), core.ZONE_SCRIPT);
            Assert.Equal(2, core.HELIPADs.Count);
            // The liberated column is split on spaces with empty entries dropped, so the empty row
            // liberates nothing.
            foreach (string place in liberated.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) Liberate(place);
            // Helipad0 stands at the gas station, which is why the map marks that row as the
            // player's position.
            Do("look Helipad0", "button PrimaryAction", "frames 30");
            Assert.Contains("\"GasStation (you are here)\"", Show("UI_MAIN"));
            Vector3 before = core.PLAYER.transform.position;

            Do("call TravelTo" + target + " A_TravelMap.Travel", "frames 5");
            // On success the player must be at Helipad1. Otherwise the player stays exactly where
            // they stood, and the row's warning is checked.
            Vector3 at = warning == "" ? Commands.Find("Helipad1").transform.position : before;
            Assert.True((at - core.PLAYER.transform.position).magnitude < 0.01f, "the player at " + core.PLAYER.transform.position);
            if (warning != "") Assert.Contains(warning, Show("WarningGO_text"));
            Do("button Cancel", "frames 30");
            // The exact dump means UI_MAIN is hidden and none of its rows are listed any more.
            Assert.Equal("UI_MAIN (hidden)\n", Show("UI_MAIN"));   // the travel map's rows with it
            Assert.False(core.TRAVEL.CONTAINER.activeSelf || core.TRAVEL.fromHelipad != null);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A pad on the travel map: it opens on the first row, the gas station's, where the player is, and
        // down steps to the outpost's, whose helipad is not ready before the outpost is liberated.
        [Fact]
        public void PadReachesTheTravelMapsRows()
        {
            NewGame();
            // Action on the first row, the gas station's, gives the warning for the place the
            // player is already at.
            Do("look Helipad0", "button PrimaryAction", "frames 30", "button Action", "frames 5");
            Assert.Contains("YOU", Show("WarningGO_text"));
            // One frame of down on the vertical axis moves the selection to the outpost's row.
            Do("axis Vertical -1", "frames 1", "axis Vertical 0");
            Assert.Equal("TravelToOutpost", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
            // The wait lets the first warning run out, so the next warning check can only match
            // the new text.
            RunSeconds(4.5f);   // the warning shown
            Do("button Action", "frames 5");
            Assert.Contains("NOT YET BEEN", Show("WarningGO_text"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SectorIsMarkedVisitedAndKept()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("enter Sector0_0");
            Assert.True(Commands.Find("Sector0_0").GetComponent<A_WorldSectorData>()._visited);
            core = SaveAndContinue();
            // After the reload exactly one sector is visited, so visiting must not be spread to
            // other sectors or saved twice.
            Assert.Single(core.ENV.SECTORS.SECTOR_LIST, s => s._visited);
            Assert.True(Commands.Find("Sector0_0").GetComponent<A_WorldSectorData>()._visited);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TakenPropAndScenarioItemStayGoneAfterContinueAndTheTerrainShows()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // The first terrain chunk must show its terrain and its main root right after a new
            // game.
            Assert.True(core.D4SWorld.chunks[0]._terrain.enabled && core.D4SWorld.chunks[0]._rootMain.activeSelf);
            Do("look Prop", "button PrimaryAction", "frames 30", "look ScenarioItem", "button PrimaryAction", "frames 30");
            // Taking the prop and the scenario item yields 2 car parts between them, and both land
            // in the backpack.
            Assert.Equal(2, core.UI.PlayerBackpack.GetItemCouns(null, GameData.CarParts));
            // The prop's world ID string must be in the saved props with its done flag set.
            Assert.Contains(core.ENV.WORLD_PROPS, p => p.SAVE_World_PosID == "ID#10#51#20" && p.SAVE_done);

            core = SaveAndContinue();
            Do("frames 10");
            // The scenario item must not be created again on load, so GameObject.Find returns null
            // for it.
            Assert.Null(GameObject.Find("ScenarioItem"));
            // The prop itself stays in the scene but keeps its done state, so it offers no TAKE
            // prompt. The backpack count stays at 2, so nothing is added twice.
            Assert.True(Commands.Find("Prop").GetComponent<A_Interact>()._done);
            Do("look Prop");
            Assert.DoesNotContain("TAKE", Show("UI_Interact"));
            Assert.Equal(2, core.UI.PlayerBackpack.GetItemCouns(null, GameData.CarParts));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
