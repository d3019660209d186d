public class RivalModeModel
{
}
