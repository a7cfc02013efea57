/*
 * Builds the page's set of plan document links and hands them, with two button image settings, to
 * the selector. Each link carries a display name, this page as its content page, a file name as
 * its content URL, and sometimes an icon label or description. Padding is cleared on every link
 * before the selector receives them.
 */
namespace Teacher.module.views;

public partial class MyPlanPage : BaseContentPage
{
	public MyPlanPage()
	{
		// Runs first, as in a XAML-backed page, so markup-built members exist before the links are
		// attached.
		InitializeComponent();

		// Insertion order is the order given to the selector; icon is absent, "8" or "11", and
		// only four entries set desc.
		List<MyPlanLink> linkList = new();
		linkList.Add(new MyPlanLink() { name="Weekplant for the week", contentPage=this, contentUrl="Weekly_planning_week1_(3-8_Sep_2024).pdf", desc="all subjects"  });
		linkList.Add(new MyPlanLink() { name="Weekplan 8-ый класс", contentPage=this, contentUrl="WeeklyPlan_8th_(03.09-09.09.2024).pdf", icon="8", desc="русский язык" });
		linkList.Add(new MyPlanLink() { name="Weekplan 11-ый класс", contentPage=this, contentUrl="WeeklyPlan_11th_(03.09-09.09.2024).pdf", icon="11", desc="всё остальное" });
		linkList.Add(new MyPlanLink() { name="Sample lesson for 8", contentPage=this, contentUrl="Discovery_text_G8_(unit 5A_Drama).pdf", icon="8" });
		linkList.Add(new MyPlanLink() { name="Sample Summative for 8", contentPage=this, contentUrl="Discovery_text_G8_(unit 5A_Drama)_-_make_own_summative.pdf", icon="8" });
		linkList.Add(new MyPlanLink() { name="Sample Formative for 8", contentPage=this, contentUrl="Discovery_text_G8_(unit 5A_Drama)_-_make_own_formative.pdf", icon="8" });
		linkList.Add(new MyPlanLink() { name="Sample Formative for 8. Answers", contentPage=this, contentUrl="Discovery_text_G8_(unit 5A_Drama)_-anwser.pdf", icon="8" });
		linkList.Add(new MyPlanLink() { name="Sample Summative for 8. Answers", contentPage=this, contentUrl="Discovery_text_G8_(unit 5A_Drama)_-_make_own_summative - anwser.pdf", icon="8" });
		linkList.Add(new MyPlanLink() { name="Presentations for kz, ru, teacher native language", contentPage=this, contentUrl="Sample_Teacher_for_unit5A-G8-4th_LESSON.pptx", desc="all subjects" });
		linkList.Add(new MyPlanLink() { name="Sample lesson for 11", contentPage=this, contentUrl="Learning_to_understand_and_focused_summative_G11.pdf", icon="11" });
		linkList.Add(new MyPlanLink() { name="Sample Formative for 11", contentPage=this, contentUrl="Reading_and_Literature.pdf", icon="11" });
		linkList.Add(new MyPlanLink() { name="Sample Formative for 11. answers", contentPage=this, contentUrl="Reading_and_Literature-answers.pdf", icon="11" });
		// Resets each link's padding to zero after construction, so no entry keeps a default
		// inset.
		for (int i = 0; i < linkList.Count; i++)
			linkList[i].Padding = new Thickness(0);

		// Both items use height 50 and the same off image, differing only in their on image.
		MyAddBtnSelectorProperty item1 = new MyAddBtnSelectorProperty() { defHeight=50, onImage = "s_item_1.png", offImage = "s_item_0.png" };
		MyAddBtnSelectorProperty item2 = new MyAddBtnSelectorProperty() { defHeight=50, onImage = "s_item_2.png", offImage = "s_item_0.png" }; 
		selector.init(linkList, item1, item2);
		// Assigned after init, so the selector already holds its items when the font size changes.
		mainFontSize = 24;
	}
}
