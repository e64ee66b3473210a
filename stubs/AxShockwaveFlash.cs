// Stand-in for the Flash Player ActiveX wrapper, which can't be had here: a plain Windows Forms
// label with only the members the editor calls. It shows the movie and the last request as its
// text and answers every call with <null/>, as the player does for a call that gives no value.
namespace AxShockwaveFlashObjects
{
    public class AxShockwaveFlash : System.Windows.Forms.Label
    {
        private string movie = "";
        private string lastRequest = "";

        public string Movie
        {
            get { return movie; }
            set { movie = value; Text = movie + "\n" + lastRequest; }
        }

        public int ScaleMode { get; set; }

        public string CallFunction(string request)
        {
            lastRequest = request;
            Text = movie + "\n" + lastRequest;
            return "<null/>";
        }
    }
}
