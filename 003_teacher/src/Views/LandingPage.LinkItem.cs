/*
 * Copies menu links into bindable items on the landing page and loads the page's layout from its
 * XAML when run.
 */
namespace teacher.Views {
	
	
    public partial class LandingPage : teacher.module.Views.BaseLandingPage {
		private void AddLink(teacher.module.Models.MenuLink c) {
			// Each item gets this page as its owner, and only the link and name are copied from
			// the menu link.
			this.links.Add(new LandingPage.LinkItem(this) {
						link = c.link,
						name = c.name});
		}
		private void InitComponentRuntime() {
			// Builds this page's controls from the XAML tied to the LandingPage type.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(LandingPage));
		}
		public class LinkItem : teacher.ViewModels.BaseViewModel {
			private string nameField;
		    private string linkField ;

			/// <summary>
			/// The setters only store the value.
			/// </summary>
			public string name {
					get {
						return this.nameField;
					}
					set {
						this.nameField = value;
					}
				}
			
			public string link {
					get {
						return this.linkField;
					}
					set {
						this.linkField = value;
					}
				}
			
			public LinkItem(module.Views.BaseContentPage p) : 
					base(p) {
			}
		}
    }
}
