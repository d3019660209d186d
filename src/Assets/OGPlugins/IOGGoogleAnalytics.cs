/// <summary>
/// Declares no members, so implementing it gives callers nothing to use.
/// </summary>
public interface IOGGoogleAnalytics
{
}
