using Microsoft.Maui.Controls.Xaml;

namespace Teacher.module.views;

// 我的课表页面
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyPlanPage : BaseContentPage
{
    // 视图显示周数，null表示当前周
    private int? _viewWeek = null;

    private sealed partial class lp
    {
    }
}
