/*
 * Drives the world's small components and the dev zone's tools through EngineTest's helpers:
 * NewGame or GameScenes.Start opens a world, Do sends scripted commands (enter, leave, look, key,
 * set, call, frames), RunSeconds advances time, and Find and Show read state back. The assertions
 * then check fields, transforms and scene objects on the components directly. Most tests end by
 * asserting that EngineLoop caught no exceptions. The loading-screen test stops after its one
 * check.
 */
using System.IO;
using A_Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 32 and 33: the world's small components and the dev zone's tools.
    public class SmallComponentTests : EngineTest
    {
        [Fact]
        public void CaveTakesThePlayerDownUnderAFadingOverlayLightsUpAndBringsThePlayerBack()
        {
            A_GameCore core = NewGame().GAME_CORE;
            var cave = Find<A_UndergroundEnterExit>();
            Do("enter CaveEntrance");
            // The underground flag and the underground object are both set at once, and the player
            // is placed on the entry point in the same step.
            Assert.True(core._PlayerInUndeground && cave.UndegroundGO.activeSelf);
            Assert.Equal(cave.EnterPoint.position, core.PLAYER.transform.position);
            // Right after entering, the overlay is near full black (0.9 to 1). After 1.2 seconds
            // it has faded to 0, so the fade finishes within that time.
            Assert.InRange(core.UI.DarkOverlay._this.alpha, 0.9f, 1f);
            RunSeconds(1.2f);
            Assert.Equal(0f, core.UI.DarkOverlay._this.alpha);
            // At 1.2 seconds only the first cave light exists. The second appears within another
            // second, so the lights come on one after another.
            Assert.True(GameObject.Find("CaveLight0") != null && GameObject.Find("CaveLight1") == null);
            RunSeconds(1);
            Assert.NotNull(GameObject.Find("CaveLight1"));

            Do("enter CaveExit");
            Assert.False(core._PlayerInUndeground || cave.UndegroundGO.activeSelf);
            Assert.Equal(cave.ExitPoint.position, core.PLAYER.transform.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void AirPocketKeepsThePlayerSafeUnderWaterUntilThePlayerLeaves()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("enter AirPocket");
            Assert.True(core.PlayerStats._SafeUnderWater);
            // Entering the air pocket also switches the core's biome to DUNGEON, besides setting
            // the safe-under-water flag.
            Assert.Equal(A_Core_Logic.Biome.DUNGEON, core.BIOME);
            Do("leave AirPocket");
            Assert.False(core.PlayerStats._SafeUnderWater);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void WinterSwitchTurnsTheForestTriggerOffAndTheWinterTriggerOnWhoseSceneryShowsWhileThePlayerIsIn()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_SceneTriggerActivate zones = core.SCENE_ZONE_TRIGGER;
            // GameObject.Find returns only active objects. These sceneries are looked up through
            // the host's command lookup before the switch, when either one may be hidden.
            GameObject forest = GameHost.Commands.Find("ForestScenery"), winter = GameHost.Commands.Find("WinterScenery");
            Assert.True(zones.FOREST_trigger.gameObject.activeSelf);
            Assert.False(zones.WINTER_trigger.gameObject.activeSelf || zones.DESERT_trigger.gameObject.activeSelf);
            Do("look WinterSwitch", "button PrimaryAction");
            Assert.False(zones.FOREST_trigger.gameObject.activeSelf || zones.DESERT_trigger.gameObject.activeSelf);
            Assert.True(zones.WINTER_trigger.gameObject.activeSelf);
            // The winter switch sets the skills' active zone to 1.
            Assert.Equal(1, core.PlayerStats.SKILLS.activeZone);
            Assert.False(forest.activeInHierarchy);
            Assert.True(winter.activeInHierarchy);

            // The 0.2 seconds give the trigger's exit handling time to run. activeSelf checks the
            // scenery's own flag, not its parents'.
            Do("leave WinterTrigger");
            RunSeconds(0.2f);
            Assert.False(winter.activeSelf);
            Do("enter WinterTrigger");
            RunSeconds(0.2f);
            Assert.True(winter.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DoorAndGateOpenForThePlayerAndShutBehind()
        {
            NewGame();
            Transform door = GameObject.Find("Door").transform;
            var gate = Find<A_GateDoor>();
            Do("enter TriggerDoor", "enter Gate");
            RunSeconds(1.5f);
            // The door is compared to two decimals: its local y is 2 when open and 0 when shut.
            // 1.5 seconds leave it time to travel.
            Assert.Equal(2f, door.localPosition.y, 2);
            // The gate is open when its animator's Open bool is set and its fake wall is hidden.
            // Shut reverses both.
            Assert.True(gate._animator.GetBool("Open"));
            Assert.False(gate.FAKE_WALL.activeSelf);
            Do("leave TriggerDoor", "leave Gate");
            RunSeconds(1.5f);
            Assert.Equal(0f, door.localPosition.y, 2);
            Assert.False(gate._animator.GetBool("Open"));
            Assert.True(gate.FAKE_WALL.activeSelf);

            // Left while it is still opening, the door shuts once it is open.
            Do("enter TriggerDoor", "frames 5", "leave TriggerDoor");
            // Three seconds cover the door finishing its opening run and then closing.
            RunSeconds(3);
            Assert.Equal(0f, door.localPosition.y, 2);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BasketballIsWonOnlyThroughTriggerAThenBAndUnlocksItsAchievement()
        {
            NewGame();
            var court = Find<A_MiniGame_Basketball>();
            // Trigger B alone shows no effect. Only A followed by B turns on the court's FX and
            // unlocks ACHI_GAME_TRIPLE.
            Do("enter BasketTriggerB");
            Assert.False(court.FX.activeSelf);
            Do("enter BasketTriggerA", "enter BasketTriggerB");
            Assert.True(court.FX.activeSelf);
            Steamworks.SteamUserStats.GetAchievement("ACHI_GAME_TRIPLE", out bool unlocked);
            Assert.True(unlocked);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void WorldPartsDoTheirPartAtStart()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // Props: the fan turns, the rock is turned at random, the spawn point and the pick hold one of
            // their two, the axis stays locked.
            float fan = GameObject.Find("Fan").transform.eulerAngles.y;
            RunSeconds(0.5f);
            // The fan turned 45 degrees in half a second. DeltaAngle keeps the difference correct
            // when the angle wraps past 360.
            Assert.Equal(45f, Mathf.DeltaAngle(fan, GameObject.Find("Fan").transform.eulerAngles.y), 1);
            Assert.Equal(1, GameObject.Find("PropSpawn").transform.childCount);
            // The spawn point holds exactly one spawned child, and its spawn component is gone
            // once that child exists.
            Assert.Null(GameObject.Find("PropSpawn").GetComponent<RenroRix_SpawnPrefab>());
            Assert.NotEqual(0f, GameObject.Find("Rock").transform.eulerAngles.y);
            // The XOR holds only when exactly one of PropA and PropB is in the scene.
            Assert.True(GameObject.Find("PropA") == null ^ GameObject.Find("PropB") == null);
            Assert.Equal(0f, GameObject.Find("LockAxis").transform.position.x);
            // The NPC sits in an outfit of its two, the stand shows the wanderer with the pistol.
            Assert.True(Find<A_NPC_StaticAnim>()._animator.GetBool("SitOnChair"));
            // The mesh changer's current choice has a name starting with Jacket, while no active
            // object is named exactly Jacket.
            Assert.StartsWith("Jacket", Find<RenroRix_ChangeMeshRenderer>().ACTUAL.name);
            Assert.Null(GameObject.Find("Jacket"));
            // The stand's animator Weapon value is 1, and of the two characters only MaleWanderer
            // is present.
            Assert.Equal(1, Find<A_PR_CharAnimSet>()._animator.GetInteger("Weapon"));
            Assert.True(GameObject.Find("MaleWanderer") != null && GameObject.Find("FemalePunk") == null);
            // The probe joins the options with the core's texture; the player and its camera find their parts.
            var probe = Find<A_ReflectionProbe>();
            Assert.Contains(probe, core.A_CORE.OPTIONS.GAME_ReflectionProbes);
            // Assert.Same checks reference identity: the probe bakes with the very texture object
            // that the core holds.
            Assert.Same(core._PROBES_render, probe._probe.customBakedTexture);
            Assert.Equal(DepthTextureMode.Depth, core.PLAYER_CAMERA.depthTextureMode);
            // The Player component on the controller ends up holding the core's own camera and
            // controller.
            Assert.Same(core.PLAYER_CAMERA, core.PlayerController.GetComponent<Player>().camera);
            Assert.Same(core.PlayerController, core.PlayerController.GetComponent<Player>().playerController);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DownscaleToggleSendsTheCameraToA720pTextureAndBack()
        {
            A_GameCore core = NewGame().GAME_CORE;
            var downscale = core.PLAYER_CAMERA.GetComponent<RenroRix_720pDownscalling>();
            // The toggle is addressed by its object name, spaces and parentheses included.
            Do("set Toggle (DownScale UI 720p) true");
            // While on, the player camera renders into the 720p render texture, and a fake camera
            // and a separate canvas display it.
            Assert.Same(downscale.RT720p, core.PLAYER_CAMERA.targetTexture);
            Assert.True(downscale.FAKE_CAMERA.gameObject.activeSelf && downscale.Runtime_DS_Canvas720p.activeSelf);
            Assert.Equal("FHD 1080p forced to HD 720p", downscale.runP);
            Do("set Toggle (DownScale UI 720p) false");
            // Turning the toggle off clears the target texture, so the camera renders to the
            // screen again.
            Assert.Null(core.PLAYER_CAMERA.targetTexture);
            Assert.False(downscale.FAKE_CAMERA.gameObject.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void LoadingScreenShowsOneOfItsArtsWhileTheWorldLoads()
        {
            GameHost.GameScenes.Start();
            Do("frames 30", "call A_Core_MainMenu.BTN_MainBtnClick", "frames 2");
            // Two frames after the new game starts, the loading screen's image already shows a
            // LoadingArt sprite.
            Assert.Contains("Screen sprite LoadingArt", Show("Loading/LoadingScreens"));
        }

        [Fact]
        public void FrameRateShowsWhenTheOptionIsOn()
        {
            NewGame();
            Do("key Escape", "call A_Core_Options.BTN_OpenSettings", "call A_Core_Options.BTN_NextSettings", "set UI_SHOW_FPS true",
                "call A_Core_Options.BTN_Back", "frames 30", "call A_Core_Options.BTN_Resume", "frames 60");
            // After the option is set and 60 frames have run, the player camera's text reads 60
            // FPS.
            Assert.Contains("\"60 FPS\"", Show("PlayerCamera"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DevToolsLogTheirRollsAndAMismatchedLiquidAndHurtThePlayerInTheDevZone()
        {
            // Console output is captured because the dev tools report their rolls by writing to
            // it.
            var console = System.Console.Out;
            var output = new StringWriter();
            System.Console.SetOut(output);
            A_GameCore core;
            try
            {
                // The dev zone's button stays hidden: its handler is called as the button would.
                GameHost.GameScenes.Start();
                Do("frames 30");
                Find<A_Core.A_Core_MainMenu>().BTN_DevZoneBtnClick();
                // The 900 frames let the dev zone load and its spawn tools run before the damage
                // tool is set.
                Do("frames 900");
                core = Find<A_GameCore>();
                Do("set DevDamage A_Dev_UFPS_dmg.Attack true", "frames 10");
            }
            finally { System.Console.SetOut(console); }
            string log = output.ToString();
            // Each roll is logged as a FIND IN header naming the count and source, followed by the
            // item and count that came out.
            Assert.Contains("-- FIND IN 10 WoodSpawn", log);
            Assert.Contains("ResourcePile 10", log);
            Assert.Contains("-- FIND IN 10 SupplyDropContent", log);
            Assert.Contains("Machete 10", log);
            // The mismatched liquid is reported with this error line.
            Assert.Contains("Error: ?", log);
            // A single attack from the damage tool leaves the player's HP between 85 and 95.
            Assert.InRange(core.PlayerStats.SKILLS.HP, 85f, 95f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
