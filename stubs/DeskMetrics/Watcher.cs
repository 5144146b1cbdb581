// Stand-in for the DeskMetrics analytics client, an outside service that can't be had here.
// It keeps the calls the program makes and sends nothing.
namespace DeskMetrics
{
    public class Watcher
    {
        public void Start(string appId, string version)
        {
        }

        public void Stop()
        {
        }

        public void TrackEvent(string category, string name = "")
        {
        }
    }
}
