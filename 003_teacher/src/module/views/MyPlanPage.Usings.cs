using Microsoft.Maui.Controls;

namespace Teacher.module.views;

public partial class MyPlanPage : BaseContentPage
{
}
