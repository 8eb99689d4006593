// Stand-in for Unity's UI components that the scripts call: a text and a fill image, with nothing
// drawn. Not Unity.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
