public interface IOGGoogleAnalytics
{
}
