// Stand-in for Plugin.StoreReview (not served here): only the members this app calls.
// There is no store here, so a request is printed to the console.
namespace Plugin.StoreReview;

public interface IStoreReview
{
    void OpenStoreReviewPage(string appId);
    Task RequestReview(bool testMode);
}

public static class CrossStoreReview
{
    public static bool IsSupported => true;

    public static IStoreReview Current { get; } = new ConsoleStoreReview();

    private sealed class ConsoleStoreReview : IStoreReview
    {
        public void OpenStoreReviewPage(string appId) => Console.WriteLine("store review: " + appId);

        public Task RequestReview(bool testMode)
        {
            Console.WriteLine("store review: request" + (testMode ? " (test mode)" : ""));
            return Task.CompletedTask;
        }
    }
}
