// Stand-in for the uConstruct building asset (third-party, not in this repository; its delegates,
// interfaces, enums and blueprints are in src/uConstruct): a building is placed free or snapped to
// a socket that the placing ray hits, joins a building group (a parent object; the first building
// of a group makes it, at its own position), keeps its health and is destroyed when health reaches
// 0, and packs itself into save data. The game's own members of BaseBuilding are the other half in
// src/uConstruct/BaseBuilding.cs.
using System;
using System.Collections.Generic;
using UnityEngine;
using uConstruct.Core.Physics;
using uConstruct.Core.Saving;
using uConstruct.Sockets;

namespace uConstruct
{
    [Serializable]
    public class BuildingMaterialData
    {
        public Material material;
        public Color color;

        public BuildingMaterialData(Material material, Color color)
        {
            this.material = material;
            this.color = color;
        }
    }

    public partial class BaseBuilding : MonoBehaviour, IBuilding, UCSavedItem
    {
        public int prefabID;
        public PlacingRestrictionType placingRestrictionType = PlacingRestrictionType.FreelyBased;
        public bool canBeRotated = true;
        public float rotationAmount = 10f;
        public float maxHealth = 100f;
        [SerializeField] float _health = 100f;
        [NonSerialized] public bool isBeingPlaced;
        [NonSerialized] public BaseBuildingGroup buildingGroup;
        [NonSerialized] public BuildingMaterialData currentMaterial;

        public BaseSocket SnappedTo { get; private set; }
        public bool isPlaced { get; private set; }

        public float health
        {
            get { return _health; }
            set
            {
                _health = Mathf.Min(value, maxHealth);
                if (_health <= 0f && isPlaced) DestroyBuilding();
            }
        }

        // Hooks for the game's half (src/uConstruct/BaseBuilding.cs).
        partial void GAME_CanSave(ref bool save);
        partial void GAME_OnSave(BuildingSaveData data);
        partial void GAME_OnLoad(BuildingSaveData data);

        // Puts the building where the first usable hit says: onto a socket of another building,
        // or (when free placing is allowed) onto the hit point. False when it cannot be placed.
        public virtual bool HandlePlacing(UCPhysicsHitsArray hits)
        {
            SnappedTo = null;
            for (int i = 0; i < hits.Count; i++)
            {
                RaycastHit hit = hits[i];
                if (hit.transform == null || hit.transform.GetComponentInParent<BaseBuilding>() == this) continue;
                BaseSocket socket = hit.transform.GetComponentInParent<BaseSocket>();
                if (socket != null)
                {
                    SnappedTo = socket;
                    transform.position = socket.transform.position;
                    transform.rotation = socket.transform.rotation;
                    return true;
                }
                if (placingRestrictionType != PlacingRestrictionType.FreelyBased) return false;
                transform.position = hit.point;
                return true;
            }
            return false;
        }

        public virtual void HandleMaterial(BuildingMaterialData data) { currentMaterial = data; }

        public void ActivateColliders(bool value)
        {
            foreach (Collider col in GetComponentsInChildren<Collider>()) col.enabled = value;
        }

        public virtual void PlaceBuilding(bool fromSave = false)
        {
            isBeingPlaced = false;
            isPlaced = true;
            if (buildingGroup == null) buildingGroup = BaseBuildingGroup.Create(transform.position, Quaternion.identity);
            buildingGroup.AddBuilding(this);
            ActivateColliders(true);
        }

        public virtual void DestroyBuilding()
        {
            isPlaced = false;
            if (buildingGroup != null) buildingGroup.RemoveBuilding(this);
            buildingGroup = null;
            Destroy(gameObject);
        }

        public bool ShouldSave()
        {
            bool save = isPlaced && !isBeingPlaced;
            GAME_CanSave(ref save);
            return save;
        }

        public BaseUCSaveData Save()
        {
            BuildingSaveData data = new BuildingSaveData
            {
                prefabID = prefabID,
                position = transform.localPosition,
                rotation = transform.localRotation,
                health = _health,
            };
            GAME_OnSave(data);
            return data;
        }

        public void Load(BuildingSaveData data)
        {
            _health = data.health;
            GAME_OnLoad(data);
        }

        void OnDestroy()
        {
            if (buildingGroup != null) buildingGroup.buildings.Remove(this);
        }
    }

    public class BaseBuildingGroup : MonoBehaviour
    {
        public static int lastID;
        internal static readonly List<BaseBuildingGroup> all = new List<BaseBuildingGroup>();

        public int ID;
        public List<BaseBuilding> buildings = new List<BaseBuilding>();

        public static BaseBuildingGroup Create(Vector3 position, Quaternion rotation)
        {
            GameObject go = new GameObject("BuildingGroup");
            go.transform.position = position;
            go.transform.rotation = rotation;
            return go.AddComponent<BaseBuildingGroup>();
        }

        void Awake()
        {
            ID = ++lastID;
            name = "BuildingGroup_" + ID;
            all.Add(this);
        }

        void OnDestroy() { all.Remove(this); }

        public void AddBuilding(BaseBuilding building)
        {
            if (!buildings.Contains(building)) buildings.Add(building);
            building.buildingGroup = this;
            building.transform.SetParent(transform);
        }

        // A group emptied by its player is removed; its scene's saves are rewritten at the next Save.
        public void RemoveBuilding(BaseBuilding building)
        {
            buildings.Remove(building);
            if (buildings.Count > 0) return;
            UCSavingManager.MarkSceneChanged(this);
            Destroy(gameObject);
        }

        public BuildingGroupSaveData Save()
        {
            BuildingGroupSaveData data = new BuildingGroupSaveData { position = transform.position, rotation = transform.rotation };
            foreach (BaseBuilding building in buildings)
                if (building != null && building.ShouldSave()) data.buildingsData.Add((BuildingSaveData)building.Save());
            return data;
        }
    }
}

namespace uConstruct.Sockets
{
    public class BaseSocket : MonoBehaviour { }
}

namespace uConstruct.Core.BaseBuilding { }

namespace uConstruct.Core.Conditions { }

namespace uConstruct.Core.Physics
{
    public static class LayersData
    {
        public static int SocketMask = ~0;
    }

    public class UCPhysicsHitsArray
    {
        readonly List<RaycastHit> hits = new List<RaycastHit>();

        public UCPhysicsHitsArray(IEnumerable<RaycastHit> hits) { this.hits.AddRange(hits); }

        public int Count { get { return hits.Count; } }

        public RaycastHit this[int index] { get { return hits[index]; } }

        public void Sort() { hits.Sort((a, b) => a.distance.CompareTo(b.distance)); }
    }

    public static class UCPhysics
    {
        // Casts from the ray's origin moved `offset` along it.
        public static UCPhysicsHitsArray RaycastAll(Ray ray, float distance, int mask, float offset = 0f)
        {
            Ray moved = new Ray(ray.origin + ray.direction * offset, ray.direction);
            return new UCPhysicsHitsArray(UnityEngine.Physics.RaycastAll(moved, distance, mask));
        }
    }
}
