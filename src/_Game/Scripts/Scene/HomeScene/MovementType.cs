/*
 * An enum in the stage-mode namespace whose one value, Normal, is zero.
 */
namespace PingPongVer5.StageMode
{
    public enum MovementType
    {
        Normal
    }
}
