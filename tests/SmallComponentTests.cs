using System.Collections.Generic;
using System.Linq;
using A_Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SmallComponentTests : EngineTest
    {
        [Fact]
        public void ShowCorountineRevealsOnePerSecondAndHidesAllOnDisable()
        {
            var shown = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                var o = new GameObject("show" + i);
                o.SetActive(false);
                shown.Add(o);
            }
            var host = new GameObject("ShowCorountine");
            host.SetActive(false);
            host.AddComponent<RenroRix_ShowCorountine>().GO = shown;
            host.SetActive(true);

            RunSeconds(0.5f);
            Assert.False(shown[0].activeSelf);
            RunSeconds(0.6f);
            Assert.True(shown[0].activeSelf);
            Assert.False(shown[1].activeSelf);
            RunSeconds(1f);
            Assert.True(shown[1].activeSelf);
            Assert.False(shown[2].activeSelf);
            RunSeconds(1f);
            Assert.True(shown[2].activeSelf);

            host.SetActive(false);
            Assert.All(shown, o => Assert.False(o.activeSelf));
        }

        static Collider Tagged(string tag) => new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();

        [Theory]
        [InlineData(true, "Player", "InteractBigTrigger")]
        [InlineData(false, "InteractBigTrigger", "Player")]
        public void TriggerRaisesEnterAndExitOnlyForItsPlayerTrigger(bool smallOnly, string tag, string otherTag)
        {
            var go = new GameObject("trigger");
            go.SetActive(false);
            var trigger = go.AddComponent<A_Trigger>();
            trigger.OnlyToSmallPlayerTrigger = smallOnly;
            trigger.OnAwake = new UnityEngine.Events.UnityEvent();
            trigger.Enter = new UnityEngine.Events.UnityEvent();
            trigger.Exit = new UnityEngine.Events.UnityEvent();
            int awake = 0, entered = 0, left = 0;
            trigger.OnAwake.AddListener(() => awake++);
            trigger.Enter.AddListener(() => entered++);
            trigger.Exit.AddListener(() => left++);
            go.SetActive(true);

            go.SendMessage("OnTriggerEnter", Tagged(otherTag));
            go.SendMessage("OnTriggerExit", Tagged(otherTag));
            Assert.Equal((1, 0, 0), (awake, entered, left));
            var col = Tagged(tag);
            go.SendMessage("OnTriggerEnter", col);
            go.SendMessage("OnTriggerExit", col);
            Assert.Equal((1, 1, 1), (awake, entered, left));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void GateDoorOpensForThePlayerAndShutsBehind()
        {
            var go = new GameObject("gate");
            go.SetActive(false);
            var gate = go.AddComponent<A_GateDoor>();
            gate._animator = go.AddComponent<Animator>();
            gate._as = go.AddComponent<AudioSource>();
            gate.FAKE_WALL = new GameObject("wall");
            go.SetActive(true);
            Assert.False(gate._open);

            go.SendMessage("OnTriggerEnter", Tagged("Untagged"));
            Assert.False(gate._animator.GetBool("Run"));
            var player = Tagged(RenroRix_tool_vars.TAG_Player);
            go.SendMessage("OnTriggerEnter", player);
            Assert.True(gate._animator.GetBool("Run") && gate._animator.GetBool("Open"));
            Assert.False(gate.FAKE_WALL.activeSelf);
            Assert.True(gate._as.isPlaying);
            go.SendMessage("OnTriggerExit", player);
            Assert.False(gate._animator.GetBool("Open"));
            Assert.True(gate.FAKE_WALL.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(true, false, false)]
        [InlineData(false, true, true)]
        public void LockAxisZeroesItsLockedAxesEveryFrame(bool x, bool y, bool z)
        {
            var go = new GameObject("locked");
            var lockAxis = go.AddComponent<LockAxis>();
            lockAxis.LockX = x; lockAxis.LockY = y; lockAxis.LockZ = z;
            go.transform.position = new Vector3(3, 4, 5);
            EngineLoop.Step();
            Assert.Equal(new Vector3(x ? 0 : 3, y ? 0 : 4, z ? 0 : 5), go.transform.position);
            go.transform.position = new Vector3(7, 8, 9);
            EngineLoop.Step();
            Assert.Equal(new Vector3(x ? 0 : 7, y ? 0 : 8, z ? 0 : 9), go.transform.position);
        }

        [Fact]
        public void CameraComponentsSetDepthCropTheAspectDownscaleAndShowTheFrameRate()
        {
            Screen.SetResolution(1920, 1080, true);
            var depth = new GameObject("depth").AddComponent<Camera>();
            depth.gameObject.AddComponent<EnableCameraDepthInForward>();
            var normals = new GameObject("normals").AddComponent<Camera>();
            normals.depthTextureMode = DepthTextureMode.DepthNormals;
            normals.gameObject.AddComponent<EnableCameraDepthInForward>();

            var cam = new GameObject("cinema").AddComponent<Camera>();
            cam.gameObject.SetActive(false);
            var aspect = cam.gameObject.AddComponent<RenroRix_aspectCamera>();
            aspect.UI_Bars = new GameObject("bars");
            cam.gameObject.SetActive(true);

            var main = new GameObject("main").AddComponent<Camera>();
            var fake = new GameObject("fake").AddComponent<Camera>();
            new GameObject("Toggle (DownScale UI 720p)").AddComponent<Toggle>();
            new GameObject("Toggle (DownScale UI 900p)").AddComponent<Toggle>();
            var dsGo = new GameObject("downscale");
            dsGo.SetActive(false);
            var ds = dsGo.AddComponent<RenroRix_720pDownscalling>();
            ds.Show_UI = true;
            ds.MAIN_CAMERA = main; ds.FAKE_CAMERA = fake;
            ds.RT720p = new RenderTexture(1280, 720, 0); ds.RT900p = new RenderTexture(1600, 900, 0);
            ds.DownScaleCanvas720p = new GameObject("c720"); ds.DownScaleCanvas900p = new GameObject("c900");
            dsGo.SetActive(true);

            var fpsGo = new GameObject("fps");
            fpsGo.SetActive(false);
            var fps = fpsGo.AddComponent<RenroRix_CameraResolutionScaler>();
            fps.SHOW = true;
            fps.ME_CANVAS = new GameObject("canvas").AddComponent<Canvas>();
            fps.FPSinfo = new GameObject("text").AddComponent<Text>();
            fpsGo.SetActive(true);
            RunSeconds(1.1f);

            Assert.Equal(DepthTextureMode.Depth, depth.depthTextureMode);
            Assert.Equal(DepthTextureMode.DepthNormals, normals.depthTextureMode);

            Assert.True(aspect.UI_Bars.activeSelf);
            Assert.Equal((1920f / 1080f) / 2.4f, cam.rect.height, 3);
            Assert.Equal(0.1296f, cam.rect.y, 3);
            aspect.Activate();
            Assert.False(aspect.UI_Bars.activeSelf);
            Assert.Equal(76f, cam.fieldOfView);
            Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);

            Assert.Equal("FHD 1080p", ds.runP);
            var t720 = GameObject.Find("Toggle (DownScale UI 720p)").GetComponent<Toggle>();
            t720.isOn = true;
            Assert.Same(ds.RT720p, main.targetTexture);
            Assert.True(fake.gameObject.activeSelf && ds.Runtime_DS_Canvas720p.activeSelf);
            Assert.False(ds.Runtime_DS_Canvas900p.activeSelf);
            Assert.Equal("FHD 1080p forced to HD 720p", ds.runP);
            t720.isOn = false;
            Assert.Null(main.targetTexture);
            Assert.False(fake.gameObject.activeSelf);
            Assert.Equal("FHD 1080p", ds.runP);

            Assert.Equal("60 FPS", fps.FPSinfo.text);
            Assert.Equal(Color.green, fps.FPSinfo.color);
            Assert.True(fps.ME_CANVAS.gameObject.activeSelf);
            fps.SHOW = false;
            EngineLoop.Step();
            Assert.False(fps.FPSinfo.gameObject.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void AnimatedStandsSetTheirAnimatorAndShowTheChosenModels()
        {
            var npcGo = new GameObject("npc");
            npcGo.SetActive(false);
            var npc = npcGo.AddComponent<A_NPC_StaticAnim>();
            npc._animator = npcGo.AddComponent<Animator>();
            npc.TYPE = A_NPC_StaticAnim.A_NPC_AnimType.SitOnChair;
            npcGo.SetActive(true);
            EngineLoop.Step();
            Assert.True(npc._animator.GetBool("SitOnChair"));
            npc._animator.ResetTrigger("SitOnChair");
            EngineLoop.Step();
            Assert.False(npc._animator.GetBool("SitOnChair"));
            npcGo.SetActive(false);
            npcGo.SetActive(true);
            EngineLoop.Step();
            Assert.True(npc._animator.GetBool("SitOnChair"));

            var standGo = new GameObject("stand");
            standGo.SetActive(false);
            var stand = standGo.AddComponent<A_PR_CharAnimSet>();
            stand._animator = standGo.AddComponent<Animator>();
            var punk = new GameObject("punk"); var wanderer = new GameObject("wanderer");
            var pistol = new GameObject("pistol"); var bow = new GameObject("crossbow");
            stand._models.Add(new A_PR_CharAnimSet.CharactersModels { _character = A_PR_CharAnimSet.Character.FemalePunk, _prefabs = { punk } });
            stand._models.Add(new A_PR_CharAnimSet.CharactersModels { _character = A_PR_CharAnimSet.Character.MaleWanderer, _prefabs = { wanderer } });
            stand._weapons.Add(new A_PR_CharAnimSet.CharactersWeapons { _weapon = A_PR_CharAnimSet.Weapon.Pistol, _prefabs = { pistol } });
            stand._weapons.Add(new A_PR_CharAnimSet.CharactersWeapons { _weapon = A_PR_CharAnimSet.Weapon.Crossbow, _prefabs = { bow } });
            stand._character = A_PR_CharAnimSet.Character.MaleWanderer;
            stand._weapon = A_PR_CharAnimSet.Weapon.Pistol;
            stand._pose = A_PR_CharAnimSet.Pose.C;
            standGo.SetActive(true);
            EngineLoop.Step();
            Assert.Equal(-2, stand._animator.GetInteger("Weapon"));
            RunSeconds(0.1f);
            Assert.Equal(1, stand._animator.GetInteger("Weapon"));
            Assert.True(wanderer.activeSelf && pistol.activeSelf);
            Assert.False(punk.activeSelf || bow.activeSelf);
            Assert.Equal(new Vector3(-0.427f, -1.052f, 2.165f), standGo.transform.position);

            stand._weapon = A_PR_CharAnimSet.Weapon.Crossbow;
            RunSeconds(0.1f);
            Assert.Equal(2, stand._animator.GetInteger("Weapon"));
            Assert.True(bow.activeSelf);
            Assert.False(pistol.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RandomPickersRotateSwapMeshesAndChooseALoadingScreen()
        {
            var rotGo = new GameObject("rock");
            rotGo.SetActive(false);
            rotGo.transform.localRotation = Quaternion.Euler(10f, 0f, 20f);
            rotGo.AddComponent<RenroRix_RandomRotate>();
            rotGo.SetActive(true);
            EngineLoop.Step();
            Assert.Equal(10f, rotGo.transform.localEulerAngles.x, 2);
            Assert.Equal(20f, rotGo.transform.localEulerAngles.z, 2);

            var screens = new GameObject("loading").AddComponent<A_LoadingScreens>();
            screens.Screen = new GameObject("image").AddComponent<Image>();
            screens.Variants = Enumerable.Range(0, 3).Select(_ => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToList();
            Assert.True(screens.CreateLoadingImage());
            Assert.Contains(screens.Screen.sprite, screens.Variants);

            var root = new GameObject("character");
            var bones = new GameObject("Hips");
            bones.transform.SetParent(root.transform);
            var body = new GameObject("body");
            body.transform.SetParent(root.transform);
            var changer = body.AddComponent<RenroRix_ChangeMeshRenderer>();
            changer.BONE_ROOT = bones.transform;
            changer.ACTUAL = new GameObject("old jacket").AddComponent<SkinnedMeshRenderer>();
            changer.ACTUAL.transform.SetParent(root.transform);
            var prefabs = new GameObject("prefabs");
            prefabs.SetActive(false);
            var jacket = new GameObject("jacket");
            jacket.transform.SetParent(prefabs.transform);
            var mesh = new GameObject("jacket mesh");
            mesh.transform.SetParent(jacket.transform);
            var jr = mesh.AddComponent<SkinnedMeshRenderer>();
            jr.bones = new[] { new GameObject("Hips").transform };
            var mat = new Material(Shader.Find("Standard"));
            changer.VARIANTS.Add(new RenroRix_ChangeMeshRenderer.RenroRix_MeshChaneData { _prefab = jacket, _material = mat });
            var old = changer.ACTUAL.gameObject;
            changer.ChangeMesh();
            Assert.True(old == null);
            Assert.Equal("jacket mesh", changer.ACTUAL.name);
            Assert.Same(root.transform, changer.ACTUAL.transform.parent);
            Assert.Same(bones.transform, changer.ACTUAL.bones[0]);
            Assert.Same(mat, changer.ACTUAL.sharedMaterial);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void UIHelpersFindTheirPartsAndSafeFloatReadsBackItsValue()
        {
            var dd = new GameObject("dropdown").AddComponent<DropDownFix>();
            dd.OnDropDownClicked();
            var list = new GameObject("Dropdown List");
            list.transform.SetParent(dd.transform);
            var canvas = list.AddComponent<Canvas>();
            dd.sortingLayer = "Popups";
            dd.OnDropDownClicked();
            Assert.Equal("Popups", canvas.sortingLayerName);

            new GameObject("scene event").AddComponent<RenroRix_SceneEvent>();
            var module = new GameObject("events").AddComponent<CustomStandaloneInputModule>();
            EngineLoop.Step();
            Assert.Null(module.GetPointerData());

            var f = new SafeFloat(5f);
            Assert.Equal(5f, f.GetValue());
            f.ValuePlus(2.5f);
            f.ValueMinus(1f);
            Assert.Equal(6.5f, f.GetValue(), 3);
            Assert.Equal(9.5f, (f + new SafeFloat(3f)).GetValue(), 3);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 1)]
        [InlineData(2, 2)]
        [InlineData(7, -1)]
        public void SceneTriggerActivateTurnsOnTheSavedZoneOnly(int zone, int active)
        {
            var core = NewGame().GAME_CORE;
            var triggers = new A_SceneTrigger[3];
            int[] fired = new int[3];
            for (int i = 0; i < 3; i++)
            {
                int n = i;
                triggers[i] = new GameObject("zone" + i).AddComponent<A_SceneTrigger>();
                triggers[i].EnterEvent = new A_Core.A_Game_UIEvent();
                triggers[i].EnterEvent.AddListener(() => fired[n]++);
            }
            var act = new GameObject("zones").AddComponent<A_SceneTriggerActivate>();
            act.CORE = core;
            act.FOREST_trigger = triggers[0]; act.WINTER_trigger = triggers[1]; act.DESERT_trigger = triggers[2];
            core.PlayerStats.SKILLS.activeZone = 9;

            act.ActiveZoneFromSave(zone);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(active < 0 || i == active, triggers[i].gameObject.activeSelf);
                Assert.Equal(i == active ? 1 : 0, fired[i]);
            }
            Assert.Equal(active < 0 ? 9 : active, core.PlayerStats.SKILLS.activeZone);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void UnderwaterAndUndergroundPlacesFlagTheirStateAndMoveThePlayer()
        {
            var core = NewGame().GAME_CORE;
            var player = core.PLAYER.GetComponent<Collider>();
            var safe = new GameObject("air pocket").AddComponent<A_SafeUnderwaterLocation>();
            safe.SendMessage("OnTriggerEnter", player);
            Assert.True(core.PlayerStats._SafeUnderWater);
            Assert.Equal(A_Core_Logic.Biome.DUNGEON, core.BIOME);
            safe.SendMessage("OnTriggerExit", Tagged("Untagged"));
            Assert.True(core.PlayerStats._SafeUnderWater);
            safe.SendMessage("OnTriggerExit", player);
            Assert.False(core.PlayerStats._SafeUnderWater);

            var caveGo = new GameObject("cave entrance");
            caveGo.SetActive(false);
            var cave = caveGo.AddComponent<A_UndergroundEnterExit>();
            cave.UndegroundGO = new GameObject("cave");
            cave.EnterPoint = new GameObject("in").transform;
            cave.EnterPoint.position = new Vector3(100, -20, 100);
            cave.ExitPoint = new GameObject("out").transform;
            cave.ExitPoint.position = new Vector3(90, 5, 90);
            cave.EnterSounds = new List<AudioClip>();
            cave.ExitSounds = new List<AudioClip>();
            caveGo.SetActive(true);
            Assert.False(cave.UndegroundGO.activeSelf);

            Assert.True(cave.Enter());
            Assert.True(cave.UndegroundGO.activeSelf);
            Assert.True(core._PlayerInUndeground);
            Assert.Same(cave, core._Undeground);
            Assert.Equal(cave.EnterPoint.position, core.PLAYER.transform.position);
            cave.Exit();
            Assert.False(cave.UndegroundGO.activeSelf);
            Assert.False(core._PlayerInUndeground);
            Assert.Equal(cave.ExitPoint.position, core.PLAYER.transform.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void WorldPartsJoinTheCoreAndThePlayer()
        {
            var core = NewGame().GAME_CORE;
            var player = core.PLAYER.AddComponent<Player>();
            EngineLoop.Step();
            Assert.Same(core.PLAYER.GetComponent<A_PlayerController>(), player.playerController);
            Assert.Same(core.PLAYER.GetComponentInChildren<Camera>(), player.camera);
            Assert.NotNull(player.camera);

            core.A_CORE.OPTIONS.WATER = A_Core.A_UI_EmumWater.DISABLED;
            var probeGo = new GameObject("probe");
            var probe = probeGo.AddComponent<A_ReflectionProbe>();
            probe._probe = probeGo.AddComponent<ReflectionProbe>();
            EngineLoop.Step();
            Assert.Contains(probe, core.A_CORE.OPTIONS.GAME_ReflectionProbes);
            Assert.Same(core._PROBES_render, probe._probe.customBakedTexture);
            Assert.False(probeGo.activeSelf);
            Object.Destroy(probeGo);
            EngineLoop.Step();
            Assert.DoesNotContain(probe, core.A_CORE.OPTIONS.GAME_ReflectionProbes);

            var bowGo = new GameObject("bow");
            bowGo.SetActive(false);
            var bow = bowGo.AddComponent<A_ArrowReloadAndFire>();
            bow.ArrowReload = new GameObject("reload");
            bow.ArrowFire = new GameObject("fire");
            bowGo.SetActive(true);
            Assert.False(bow.ArrowReload.activeSelf || bow.ArrowFire.activeSelf);
            RunSeconds(0.6f);
            Assert.False(bow.ArrowFire.activeSelf);
            bow.Call_Reload();
            Assert.True(bow.ArrowReload.activeSelf);
            RunSeconds(0.8f);
            Assert.False(bow.ArrowReload.activeSelf);
            Assert.True(bow.ArrowFire.activeSelf);
            bow.Call_Fire();
            Assert.False(bow.ArrowFire.activeSelf);

            var arrow = new GameObject("arrow");
            arrow.SetActive(false);
            arrow.AddComponent<A_Item>().Units = 5;
            var drop = new GameObject("drop").AddComponent<A_BulletArrowDrop>();
            drop.Arrow = arrow;
            var spawned = drop.SpawnArrow(new Vector3(4, 1, 4));
            Assert.Equal(new Vector3(4, 1, 4), spawned.transform.position);
            Assert.Equal(1, spawned.GetComponent<A_Item>().Units);
            var toCamera = (core.PLAYER_CAMERA.transform.position - spawned.transform.position).normalized;
            Assert.Equal(toCamera.x, spawned.transform.forward.x, 2);
            Assert.Equal(toCamera.z, spawned.transform.forward.z, 2);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    

        [Fact]
        public void BasketballIsWonOnlyWhenTriggerAThenBIsHitAndUnlocksItsAchievement()
        {
            NewGame();
            var court = new GameObject("Basketball");
            var basketball = court.AddComponent<A_MiniGame_Basketball>();
            basketball.FX = new GameObject("FX");
            A_MiniGame_Trigger Trigger(string message)
            {
                var trigger = new GameObject(message).AddComponent<A_MiniGame_Trigger>();
                trigger.OnEnterTarget = court;
                trigger.OnEnterTargetMessage = message;
                return trigger;
            }
            A_MiniGame_Trigger a = Trigger("TriggerAHit"), b = Trigger("TriggerBHit");
            EngineLoop.Step();
            var ball = new GameObject("Ball").AddComponent<SphereCollider>();
            var player = new GameObject("Player") { layer = 10 }.AddComponent<SphereCollider>();

            b.SendMessage("OnTriggerEnter", ball);
            a.SendMessage("OnTriggerEnter", player);
            b.SendMessage("OnTriggerEnter", ball);
            Assert.False(basketball.FX.activeSelf);

            a.SendMessage("OnTriggerEnter", ball);
            b.SendMessage("OnTriggerEnter", ball);
            Assert.True(basketball.FX.activeSelf);
            Steamworks.SteamUserStats.GetAchievement("ACHI_GAME_TRIPLE", out bool unlocked);
            Assert.True(unlocked);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
