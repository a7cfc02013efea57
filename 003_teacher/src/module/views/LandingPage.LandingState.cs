/*
 * Declares the private nested LandingState class inside LandingPage, with an empty public
 * constructor.
 */
namespace Teacher.module.views;

public partial class LandingPage : BaseLandingPage
{
    private sealed partial class LandingState
    {
        public LandingState()
        {
        }
    }
}
