/*
 * Holds a display text with a string tag; ToString returns only the text, which list controls show
 * by default.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

namespace CatDataCollector.OptionsForm
{
  public class ComboBoxItem
  {
    public ComboBoxItem() 
    {
      // Empty strings instead of null keep both properties non-null.
      Text = "";
      Tag = "";
    }

    public ComboBoxItem(string szText, string szTag)
    {
      Text = szText;
      Tag = szTag;
    }

    public string Text { get; set; }
    public string Tag { get; set; }

    public override string ToString()
    {
      return Text;
    }
  }
}
