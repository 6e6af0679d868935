/*
 * Category attribute that treats the given category as a key and looks up its display text in the
 * project's resource strings.
 */
using System.Text;

namespace SimulatorModel
{
  public class CategoryAttribute : System.ComponentModel.CategoryAttribute
  {
    public CategoryAttribute(string category) : base(category)
    {
    }

    protected override string GetLocalizedString(string value)
    {
      return Properties.Resources.ResourceManager.GetString(value);
    }

  }
}
