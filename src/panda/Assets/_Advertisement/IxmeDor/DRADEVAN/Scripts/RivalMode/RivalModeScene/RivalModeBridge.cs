public class RivalModeBridge
{
}
