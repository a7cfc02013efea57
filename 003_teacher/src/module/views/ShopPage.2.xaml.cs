using Microsoft.Maui.Graphics.Text;
using System.Security.Cryptography;
using Teacher.module.models;
using Teacher.module.viewModels;
using Teacher.module.viewModels.DriveSelectionViewModels.SelectingModes;
using Teacher.module.views.popUps;
using Teacher.startUp;
using Teacher.utils;
using Teacher.utils.database;
using Teacher.utils.log;

namespace Teacher.module.views;

public partial class ShopPage : BasePopup, INavigationHandler
{
}
