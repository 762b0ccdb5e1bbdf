/*
 * Handler signature for template category area events, passing TemplateCategoryAreaEventArgs.
 */
namespace Briradex.QualeNo.Area.TemplateView {
  public delegate void PTemplateCategoryAreaHandler(object sender, TemplateCategoryAreaEventArgs args);
}
