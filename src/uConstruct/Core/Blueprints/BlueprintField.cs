/*
 * Stores, per building type, a list of packed object snapshots and persists that list through
 * Unity serialization by converting it to a byte array with BinaryFormatter. Each
 * BlueprintFieldData snapshot collects the results of the IBlueprintItem components found under a
 * GameObject, ordered by priority. Unpacking replays those results onto a target, which may first
 * be wrapped in a new parent so that its mesh center lines up with the target's original position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace uConstruct.Core.Blueprints
{

    [System.Serializable]
    public class BlueprintField : ISerializationCallbackReceiver
    {
        /// <summary>
        /// Reports open only when the flag is set and there is at least one entry, so an empty
        /// field never shows as open.
        /// </summary>
        public bool isOpen
        {
            get
            {
                return this._isOpen && this.data != null && this.data.Count > 0;
            }
            set
            {
                this._isOpen = value;
            }
        }
        public string name
        {
            get
            {
                return type.ToString();
            }
        }

        [SerializeField]
        private byte[] dataBytes;
        [SerializeField]
        private BuildingType type;
        [NonSerialized]
        public bool _isOpen;
        [NonSerialized]
        private bool dataLoadFailed;
        public List<BlueprintFieldData> data = new List<BlueprintFieldData>();
        
        public BlueprintField(BuildingType type)
        {
            this.type = type;
        }

        public BlueprintField(BuildingType type, GameObject source)
        {
            this.type = type;
            
            if (source != null)
            {
                var bfd = new BlueprintFieldData();
                bfd.Pack(source);
    
                data.Add(bfd);
            }
        }

        public void OnBeforeSerialize()
        {
            // After a failed load the list is empty, so serializing it would replace the stored
            // bytes with an empty list; returning keeps the unreadable bytes.
            if (dataLoadFailed && data.Count == 0)
                return;

            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, data);
                dataBytes = stream.ToArray();
            }
        }

        public void OnAfterDeserialize()
        {
            // With no stored bytes, data keeps its current contents, which is the empty list from
            // the initializer on a fresh instance.
            if (dataBytes == null || dataBytes.Length == 0)
                return;

            using (MemoryStream stream = new MemoryStream(dataBytes))
            {
                BinaryFormatter formatter = new BinaryFormatter();

                try
                {
                    data = (List<BlueprintFieldData>)formatter.Deserialize(stream);
                    dataLoadFailed = false;
                } catch (Exception e)
                {
                    // The flag lets OnBeforeSerialize avoid writing over the bytes that failed to
                    // load.
                    dataLoadFailed = true;
                    Debug.LogError("Could not load blueprint field data for " + type + ": " + e);
                }
            }
        }

        public void AddChild(GameObject go)
        {
            if (go == null)
                return;

            var bfd = new BlueprintFieldData();
            bfd.Pack(go);

            data.Add(bfd);
        }

        public void RemoveChild(BlueprintFieldData child)
        {
            data.Remove(child);
        }

        /// <summary>
        /// Matches on building type only, so two fields of the same type count as the same even
        /// when their data differs.
        /// </summary>
        public static bool Contains(BlueprintField field, List<BlueprintField> fields)
        {
            for(int i = 0; i < fields.Count; i++)
            {
                if (fields[i].type == field.type)
                    return true;
            }

            return false;
        }
    }

    [Serializable]
    public class BlueprintData
    {
        public string name;
        public Saving.SerializeableVector3 position;
        public Saving.SerializeableQuaternion rotation;
        public Saving.SerializeableVector3 scale;

        public virtual void UnPack(GameObject target)
        {

        }
    }

    [Serializable]
    public class BlueprintFieldData
    {
        public string name;

        /// <summary>
        /// Clears earlier entries first, so packing the same object twice replaces its data rather
        /// than adding to it.
        /// </summary>
        public void Pack(GameObject target)
        {
            if (target == null)
                return;

            data.Clear();

            name = target.name;

            // Passing true also includes components on inactive children.
            IBlueprintItem[] items = target.GetComponentsInChildren<IBlueprintItem>(true);

            foreach (var item in items.OrderBy(x => x.priority).ToArray())
            {
                var bluePrint = item.Pack();
                // Items whose Pack returns null add no entry.
                if (bluePrint != null)
                    data.Add(bluePrint);
            }

        }
        
        public void UnPack(GameObject target, bool saveToPrefab)
        {
            if (data.Count == 0 || target == null)
                return;
            
            GameObject foundation = target;

            // The entries are applied to the returned object, which may be a new holder rather
            // than the target itself.
            foundation = HandlePivot(foundation);


            for (int i = 0; i < data.Count; i++)
            {
                data[i].UnPack(foundation);
            }
        }

        /// <summary>
        /// Uses the first MeshRenderer found. For example, with go at (0,0,0) and that renderer's
        /// bounds center at (2,0,0), the offset is (2,0,0) and pos is (-2,0,0). A holder is created
        /// at (0,0,0) and go is moved to (-2,0,0), so the renderer's center ends up on the holder's
        /// position.
        /// </summary>
        private GameObject HandlePivot(GameObject go)
        {
            MeshRenderer[] mr = go.GetComponentsInChildren<MeshRenderer>(true);

            if (mr.Length == 0)
                return go;

            MeshRenderer first = mr[0];

            // Centers closer than 0.1 units to the object's position need no holder.
            if (Vector3.Distance(go.transform.position, first.bounds.center) < 0.1f)
                return go;

            float posX = first.bounds.center.x - go.transform.position.x;
            float posY = first.bounds.center.y - go.transform.position.y;
            float posZ = first.bounds.center.z - go.transform.position.z;

            Vector3 pos = go.transform.position - new Vector3(posX, posY, posZ);

            var holder = new GameObject(go.name);
            holder.transform.position = go.transform.position;

            go.transform.parent = holder.transform;
            go.transform.position = pos;

            return holder;
        }

        // List of all the children;
        public List<BlueprintData> data = new List<BlueprintData>();
    }

}
