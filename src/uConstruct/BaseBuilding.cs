// The game's own half of uConstruct's BaseBuilding (the stock half stands in stubs/uConstruct/):
// the item and resources a building costs, its upgrade variants (main variants, each optionally
// with front and back side variants) with the selected ones, the flags A_BuildingSystem and
// A_SaveBuildingWorldProps read, and ActiveVariant, written from its callers in A_BuildingSystem.
// The selected variants are kept in the building's uConstruct save data.
using System;
using System.Collections.Generic;
using UnityEngine;
using A_Game;
using uConstruct.Core.Saving;

namespace uConstruct
{
    // One choice: what it costs, the item that names it and the model shown while it is active.
    [Serializable]
    public class BuildingVariantData
    {
        public SO_BuildingElementData resource;
        public SO_Item_Data item;
        public GameObject model;
    }

    // The variants of one side (index 0 front, 1 back) of a main variant.
    [Serializable]
    public class BuildingVariantSide
    {
        public List<BuildingVariantData> posibleVariants = new List<BuildingVariantData>();
    }

    [Serializable]
    public class BuildingMainVariant : BuildingVariantData
    {
        public List<BuildingVariantSide> variantsFrontBack = new List<BuildingVariantSide>();
    }

    public partial class BaseBuilding
    {
        [Header("Game")]
        public SO_Item_Data ITEM;
        public string readableName;
        public SO_BuildingElementData buildingResources;
        public List<BuildingMainVariant> buildingVariants = new List<BuildingMainVariant>();
        public int selectedMainVariant, selectedVariantTypeFront, selectedVariantTypeBack;
        // Upgrades and switches are offered only on buildings that have a group of variants.
        public bool hasGroup;
        // Front/back is told by the building's up axis instead of its forward axis.
        public bool isTopDownVariants;
        public bool _dontRemove, _dontShowName, _dontSaveUc;
        public GameObject targetOutline, targetPlaceCorrectArrow;
        public A_SaveBuildingWorldProps _saveData;
        public A_GameCore CORE;

        // What is shown, which is the selection except while A_BuildingSystem previews another.
        int shownMain = -1, shownFront, shownBack;

        // Shows main variant _main and, on side _side (0 front, 1 back) of it, side variant
        // _sideVariant; _store makes that the building's selection (an upgrade or a restore after
        // a preview), without it this is a preview. _refreshAll re-shows the side variants of both
        // sides too; without it only the main variants' models change (A_BuildingSystem passes false
        // on the first of its two calls, and when it restores a building that has no sides).
        public void ActiveVariant(bool _store, int _main, int _side, int _sideVariant, bool _refreshAll)
        {
            if (buildingVariants.Count == 0) return;
            if (shownMain < 0) { shownMain = selectedMainVariant; shownFront = selectedVariantTypeFront; shownBack = selectedVariantTypeBack; }
            shownMain = Mathf.Clamp(_main, 0, buildingVariants.Count - 1);
            List<BuildingVariantSide> sides = buildingVariants[shownMain].variantsFrontBack;
            if (_side >= 0 && _side < sides.Count && sides[_side].posibleVariants.Count > 0)
            {
                int v = Mathf.Clamp(_sideVariant, 0, sides[_side].posibleVariants.Count - 1);
                if (_side == 0) shownFront = v; else shownBack = v;
            }
            if (_store)
            {
                selectedMainVariant = shownMain;
                selectedVariantTypeFront = shownFront;
                selectedVariantTypeBack = shownBack;
            }
            for (int m = 0; m < buildingVariants.Count; m++)
            {
                SetShown(buildingVariants[m].model, m == shownMain);
                if (!_refreshAll) continue;
                List<BuildingVariantSide> s = buildingVariants[m].variantsFrontBack;
                for (int side = 0; side < s.Count; side++)
                    for (int v = 0; v < s[side].posibleVariants.Count; v++)
                        SetShown(s[side].posibleVariants[v].model, m == shownMain && v == (side == 0 ? shownFront : shownBack));
            }
        }

        static void SetShown(GameObject model, bool shown)
        {
            if (model != null && model.activeSelf != shown) model.SetActive(shown);
        }

        partial void GAME_CanSave(ref bool save) { save = save && !_dontSaveUc; }

        partial void GAME_OnSave(BuildingSaveData data)
        {
            data.customData["selectedMainVariant"] = selectedMainVariant.ToString();
            data.customData["selectedVariantTypeFront"] = selectedVariantTypeFront.ToString();
            data.customData["selectedVariantTypeBack"] = selectedVariantTypeBack.ToString();
        }

        partial void GAME_OnLoad(BuildingSaveData data)
        {
            string main, front, back;
            if (!data.customData.TryGetValue("selectedMainVariant", out main)) return;
            data.customData.TryGetValue("selectedVariantTypeFront", out front);
            data.customData.TryGetValue("selectedVariantTypeBack", out back);
            int m = int.Parse(main);
            ActiveVariant(true, m, 0, front != null ? int.Parse(front) : 0, false);
            ActiveVariant(true, m, 1, back != null ? int.Parse(back) : 0, true);
        }
    }
}
