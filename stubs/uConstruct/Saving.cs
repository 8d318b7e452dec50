// Stand-in for uConstruct's saving (third-party, not in this repository): UCSavingManager.Save
// writes every building group of a loaded scene to one JSON file per scene,
// <persistentDataPath>/uConstruct/scene_<build index>.json (a list of groups: group pose, then
// each building's prefab ID, pose inside its group, health and custom data); loading a scene's
// saves (UCCallbacksManager.CreateAndInitialize, once per loaded game scene) instantiates each
// saved building from its prefab again and rebuilds its group. Prefabs are found by prefabID among
// those given to RegisterPrefab, else among the GameObjects under Resources "uConstruct".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using uConstruct.Core.Saving;

namespace uConstruct.Core.Saving
{
    [Serializable]
    public struct SerializeableVector3
    {
        public float x, y, z;

        public SerializeableVector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static implicit operator Vector3(SerializeableVector3 v) { return new Vector3(v.x, v.y, v.z); }

        public static implicit operator SerializeableVector3(Vector3 v) { return new SerializeableVector3(v.x, v.y, v.z); }
    }

    [Serializable]
    public struct SerializeableQuaternion
    {
        public float x, y, z, w;

        public SerializeableQuaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static implicit operator Quaternion(SerializeableQuaternion q) { return new Quaternion(q.x, q.y, q.z, q.w); }

        public static implicit operator SerializeableQuaternion(Quaternion q) { return new SerializeableQuaternion(q.x, q.y, q.z, q.w); }
    }

    [Serializable]
    public class BaseUCSaveData { }

    [Serializable]
    public class BuildingSaveData : BaseUCSaveData
    {
        public int prefabID;
        public SerializeableVector3 position;
        public SerializeableQuaternion rotation;
        public float health;
        public Dictionary<string, string> customData = new Dictionary<string, string>();
    }

    [Serializable]
    public class BuildingGroupSaveData : BaseUCSaveData
    {
        public SerializeableVector3 position;
        public SerializeableQuaternion rotation;
        public List<BuildingSaveData> buildingsData = new List<BuildingSaveData>();
        [NonSerialized] BaseBuildingGroup group;
        [NonSerialized] BuildingSaveData firstData;
        [NonSerialized] bool initialDone;

        // Creates one saved building from its prefab. The first waits at its world pose until
        // RunInitialBuildingAction makes the group around it; the others join that group.
        public global::uConstruct.BaseBuilding LoadSpecificData(BuildingSaveData data)
        {
            GameObject prefab = UCSavingManager.GetPrefab(data.prefabID);
            if (prefab == null)
            {
                Debug.LogWarning("uConstruct: no building prefab with prefabID " + data.prefabID + ", saved building skipped");
                return null;
            }
            global::uConstruct.BaseBuilding building = UnityEngine.Object.Instantiate(prefab).GetComponent<global::uConstruct.BaseBuilding>();
            building.Load(data);
            if (group == null && initialDone) group = BaseBuildingGroup.Create(position, rotation);
            if (group != null) Join(building, data);
            else
            {
                firstData = data;
                building.transform.position = (Vector3)position + (Quaternion)rotation * (Vector3)data.position;
                building.transform.rotation = (Quaternion)rotation * (Quaternion)data.rotation;
            }
            return building;
        }

        public void RunInitialBuildingAction(global::uConstruct.BaseBuilding first)
        {
            initialDone = true;
            if (first == null || firstData == null || group != null) return;
            group = BaseBuildingGroup.Create(position, rotation);
            Join(first, firstData);
        }

        void Join(global::uConstruct.BaseBuilding building, BuildingSaveData data)
        {
            building.buildingGroup = group;
            building.PlaceBuilding(true);
            building.transform.localPosition = data.position;
            building.transform.localRotation = data.rotation;
        }
    }

    public static class UCSavingManager
    {
        public const string PrefabsResourcesPath = "uConstruct";

        static readonly Dictionary<int, GameObject> prefabs = new Dictionary<int, GameObject>();
        static readonly HashSet<int> changedScenes = new HashSet<int>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        public static string SavesFolder { get { return Path.Combine(Application.persistentDataPath, "uConstruct"); } }

        public static string SceneSavePath(int sceneIndex) { return Path.Combine(SavesFolder, "scene_" + sceneIndex + ".json"); }

        public static void RegisterPrefab(GameObject prefab)
        {
            global::uConstruct.BaseBuilding building = prefab != null ? prefab.GetComponent<global::uConstruct.BaseBuilding>() : null;
            if (building != null) prefabs[building.prefabID] = prefab;
        }

        public static GameObject GetPrefab(int prefabID)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(prefabID, out prefab) && prefab != null) return prefab;
            foreach (GameObject go in Resources.LoadAll<GameObject>(PrefabsResourcesPath))
            {
                global::uConstruct.BaseBuilding building = go.GetComponent<global::uConstruct.BaseBuilding>();
                if (building != null && building.prefabID == prefabID) return prefabs[prefabID] = go;
            }
            return null;
        }

        internal static void MarkSceneChanged(BaseBuildingGroup group) { changedScenes.Add(group.gameObject.scene.buildIndex); }

        // Writes the groups of each scene that holds one, and of each scene that lost its last one.
        public static void Save()
        {
            Dictionary<int, List<BuildingGroupSaveData>> scenes = new Dictionary<int, List<BuildingGroupSaveData>>();
            foreach (int scene in changedScenes) scenes[scene] = new List<BuildingGroupSaveData>();
            changedScenes.Clear();
            foreach (BaseBuildingGroup group in BaseBuildingGroup.all)
            {
                if (group == null) continue;
                BuildingGroupSaveData data = group.Save();
                if (data.buildingsData.Count == 0) continue;
                int scene = group.gameObject.scene.buildIndex;
                if (!scenes.ContainsKey(scene)) scenes[scene] = new List<BuildingGroupSaveData>();
                scenes[scene].Add(data);
            }
            if (scenes.Count == 0) return;
            Directory.CreateDirectory(SavesFolder);
            foreach (KeyValuePair<int, List<BuildingGroupSaveData>> scene in scenes)
                File.WriteAllText(SceneSavePath(scene.Key), JsonSerializer.Serialize(scene.Value, json));
        }

        public static List<BuildingGroupSaveData> ReadSceneSaves(int sceneIndex)
        {
            string path = SceneSavePath(sceneIndex);
            if (!File.Exists(path)) return new List<BuildingGroupSaveData>();
            return JsonSerializer.Deserialize<List<BuildingGroupSaveData>>(File.ReadAllText(path), json) ?? new List<BuildingGroupSaveData>();
        }

        public static void LoadSceneSaves(int sceneIndex)
        {
            foreach (BuildingGroupSaveData groupData in ReadSceneSaves(sceneIndex))
                for (int i = 0; i < groupData.buildingsData.Count; i++)
                {
                    global::uConstruct.BaseBuilding building = groupData.LoadSpecificData(groupData.buildingsData[i]);
                    if (i == 0) groupData.RunInitialBuildingAction(building);
                }
        }

        public static void DeleteSceneSaves(int sceneIndex)
        {
            changedScenes.Remove(sceneIndex);
            string path = SceneSavePath(sceneIndex);
            if (File.Exists(path)) File.Delete(path);
        }
    }
}

namespace uConstruct.Core.Manager
{
    // Made by the game once a saved game is loaded (A_Core_GameBaseLogic); it lives in that scene
    // and brings back the buildings saved for it.
    public class UCCallbacksManager : MonoBehaviour
    {
        static UCCallbacksManager instance;

        public static void CreateAndInitialize()
        {
            if (instance != null) return;
            instance = new GameObject("UCCallbacksManager").AddComponent<UCCallbacksManager>();
            UCSavingManager.LoadSceneSaves(instance.gameObject.scene.buildIndex);
        }
    }
}
