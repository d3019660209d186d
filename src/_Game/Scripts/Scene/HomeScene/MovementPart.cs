/*
 * An enum in the stage-mode namespace that names no values.
 */
namespace PingPongVer5.StageMode
{
    public enum MovementPart
    {
    }
}
