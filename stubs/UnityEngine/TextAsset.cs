// Stand-in for Unity's TextAsset: a text file loaded by Resources; ToString() gives its text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
        public override string ToString() { return text; }
    }
}
