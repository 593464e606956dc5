// Stand-in for Unity's Text (UnityEngine.UI) and Font (UnityEngine): a UI label that holds its string, font and sizing
// settings; nothing is drawn (the host's "show" command prints the text).
namespace UnityEngine
{
	public class Font : Object
	{
		public Font(string name)
		{
			this.name = name;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = "";
		[SerializeField] private Font m_Font;
		[SerializeField] private bool m_BestFit;
		[SerializeField] private int m_MaxSize = 40;

		public virtual string text
		{
			get { return this.m_Text; }
			set { this.m_Text = value ?? ""; }
		}

		public Font font
		{
			get { return this.m_Font; }
			set { this.m_Font = value; }
		}

		public bool resizeTextForBestFit
		{
			get { return this.m_BestFit; }
			set { this.m_BestFit = value; }
		}

		public int resizeTextMaxSize
		{
			get { return this.m_MaxSize; }
			set { this.m_MaxSize = value; }
		}
	}
}
