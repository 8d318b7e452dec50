/*
 * One damaged part of a vehicle; the repair prompts are offered once per listed part, so a
 * vehicle with an empty A_VehicleMain.DAMAGE_PARTS list offers no repair.
 */
namespace A_Game
{
    [System.Serializable]
    public class _wo_damagePart
    {
    }
}
