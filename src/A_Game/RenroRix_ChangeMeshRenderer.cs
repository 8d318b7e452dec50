/*
 * Replaces an equipment skinned mesh with a variant picked at random from VARIANTS, in edit mode
 * or play mode. Awake (when StartOnAwake is set), the Swap checkbox read in Update, and ChangeMesh
 * all call SelectAndAplly. It passes the picked variant and the current ACTUAL to SwitchEquipment,
 * which destroys the old renderer and any extras. If the variant has a prefab, a temporary copy of
 * it is instantiated and each of its skinned renderers is rebuilt as a new object, with bones
 * remapped by name into the BONE_ROOT hierarchy. The last rebuilt renderer becomes ACTUAL, and the
 * earlier ones go into EXTRA_OBJECTS so the next swap removes them too.
 */
using UnityEngine;

namespace A_Game
{
    /// <summary>
    /// Makes Update run in the editor, so ticking Swap swaps meshes without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class RenroRix_ChangeMeshRenderer : MonoBehaviour
        //Unity method to change the specific mesh renderer property
        //in order to match with the specific equipment setup
    {

        // Run on Awake?
        public bool StartOnAwake;

        //Hander ----> Inspector
        [Header("Dev Test")]
        //To make Inspector Test Run
        public bool Swap;//-----> Just add boloean to call the method on runtime.

        //Mesh VARIANTS
        [System.Serializable]
        public class RenroRix_MeshChaneData
        {
            public GameObject _prefab;
            public Material _material;
        }
        /// <summary>
        /// Must hold at least one entry, or the indexing in SelectAndAplly throws; an entry with no
        /// prefab gives the naked state.
        /// </summary>
        public System.Collections.Generic.List<RenroRix_MeshChaneData> VARIANTS = new System.Collections.Generic.List<RenroRix_MeshChaneData>();

        //Actual Skinned Mesh Renderer
        public SkinnedMeshRenderer ACTUAL;
        //Additional objects created alongside ACTUAL for the current equipment
        private System.Collections.Generic.List<GameObject> EXTRA_OBJECTS = new System.Collections.Generic.List<GameObject>();
        //Bone Base Gameobject for the replaced skinned mesh renderer
        public Transform BONE_ROOT;

        //Method Calls
        private void Awake()
        {
            if (StartOnAwake)
            {
                SelectAndAplly();
            }
        }

        //Methods
        private void Update()
        {
            if (Swap)
            {
                // Reset before the call so that one tick of the checkbox gives exactly one swap.
                Swap = false;
                SelectAndAplly();
            }
        }

        public void ChangeMesh()
        {
            SelectAndAplly();
        }

        private void SelectAndAplly()
        {
            // The integer Random.Range excludes its maximum, so with three variants the index is
            // 0, 1 or 2.
            ACTUAL = SwitchEquipment(VARIANTS[ UnityEngine.Random.Range(0, VARIANTS.Count)], ACTUAL);
        }

        private SkinnedMeshRenderer SwitchEquipment(RenroRix_MeshChaneData _new, SkinnedMeshRenderer _old)
        {
            if (_old != null)
            {
                // DestroyImmediate is used because Destroy cannot be called in edit mode.
                DestroyImmediate(_old.gameObject);
            }
            foreach (var extra in EXTRA_OBJECTS)
            {
                // Skips entries whose objects were already deleted.
                if (extra != null)
                {
                    DestroyImmediate(extra);
                }
            }
            EXTRA_OBJECTS.Clear();
            if (_new._prefab != null)
            {
                return (AddEquipment(_new));
            }
            else //Equipment is Naked
            {
                // ACTUAL becomes null, so the next swap skips destroying an old renderer.
                return null;
            }
        }

        private SkinnedMeshRenderer AddEquipment(RenroRix_MeshChaneData NEW)
        {
            SkinnedMeshRenderer NEW_SkinnedMeshRenderer = null;
            // A temporary copy placed away from the scene; it only supplies meshes and bone names
            // and is destroyed below.
            GameObject tempGobj = (GameObject)Instantiate(NEW._prefab, new Vector3(0, -100, 0), Quaternion.identity);

            var renderers = tempGobj.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (var item in renderers)
            {
                // For a prefab with renderers A, B and C, objects for A and B end up in
                // EXTRA_OBJECTS and C's renderer is returned. A prefab with none returns null.
                if (NEW_SkinnedMeshRenderer != null)
                {
                    EXTRA_OBJECTS.Add(NEW_SkinnedMeshRenderer.gameObject);
                }
                NEW_SkinnedMeshRenderer = ProcessBonedObject(item, NEW);
                NEW_SkinnedMeshRenderer.name = item.gameObject.name;
            }
            // The rebuilt objects are parented to this object's parent, not to the temporary copy,
            // so they survive this destroy.
            DestroyImmediate(tempGobj);

            return NEW_SkinnedMeshRenderer;
        }


        private SkinnedMeshRenderer ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, RenroRix_MeshChaneData NEW)
        {
            GameObject newObj = new GameObject(ThisRenderer.gameObject.name);
            // The new object becomes a sibling of this component's object.
            newObj.transform.parent = transform.parent;
            newObj.transform.position = RenroRix_tool_vars.Vector3zero;
            SkinnedMeshRenderer newRenderer = newObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

            // Retrieve original bones
            Transform[] originalBones = new Transform[ThisRenderer.bones.Length];
            // Each bone is looked up by name under BONE_ROOT; if a name is not found there, that
            // slot holds null.
            for (int y = 0; y < ThisRenderer.bones.Length; y++)
            {
                originalBones[y] = FindChildByName(ThisRenderer.bones[y].name, BONE_ROOT);
            }

            // Assign original bones to newRenderer
            newRenderer.bones = originalBones;
            newRenderer.sharedMesh = ThisRenderer.sharedMesh;
            // Assigning material, not sharedMaterial, gives this renderer its own material
            // instance.
            newRenderer.material = NEW._material;
            newRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
            newRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
            newRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;

            // Bounds are recalculated every frame, so culling follows the animated bones.
            newRenderer.updateWhenOffscreen = true;

            return newRenderer;
        }

        /// <summary>
        /// Depth-first search that checks the node itself before its children and returns the first
        /// match in that order, or null if nothing matches.
        /// </summary>
        private Transform FindChildByName(string ThisName, Transform ThisGObj)
        {
            if (ThisGObj.name == ThisName)
            {
                return ThisGObj.transform;
            }

            Transform returner;
            foreach (Transform child in ThisGObj)
            {
                if (null != (returner = FindChildByName(ThisName, child)))
                    return returner;
            }

            return null;
        }
    }
}
