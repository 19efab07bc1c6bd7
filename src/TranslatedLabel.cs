// A label whose text is one of TextManager's strings.
public class TranslatedLabel : UILabel
{
	private static bool _dirty_lang = false;		// Set when the language changes while labels are shown.

	public static bool isDirtyLang() { return _dirty_lang; }

	public void setLabelRes(string key) { setLabel(TextManager.translate[key]); }
	public void setLabel(string label) { text = label; }
}
