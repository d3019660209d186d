// Stand-in for the Firebase SDK (Firebase): the dependency check answers at once that everything is
// available, since nothing is missing here.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther,
    }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            // Always Available at once here; Firebase's real check can report a missing
            // dependency.
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
