using Microsoft.Maui.Graphics.Text;
using System.Security.Cryptography;
using Teacher.module.models;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class ShopPage : BasePopup, INavigationHandler
{
}
