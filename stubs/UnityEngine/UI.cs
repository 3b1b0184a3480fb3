// Stand-in for Unity's UI text: it holds a string and whether it is shown.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
