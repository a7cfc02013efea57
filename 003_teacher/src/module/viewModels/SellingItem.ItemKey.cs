/*
 * Builds a bindable shop-item model from an item key: icon, title and description are read once
 * from ShopItem.GetItem at construction, with English or Russian text chosen by Ru. Price,
 * purchase and button-text properties raise change notifications through OnPropertyChanged so a
 * popup can update as prices load. Assigning ExtraButtonCommand turns the async delegate into the
 * ExtraButtonClick command.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Teacher.module.models;
using Teacher.startUp;
using Teacher.utils;

namespace Teacher.module.viewModels;

public class SellingItem(string itemKey, bool isBuyedInPast = false) : BasePopupViewModel
{
    private string _extraButtonText = "";

    public string ItemKey { get; set; } = itemKey;
    public bool ExtraButtonTappable { get; set; } = true;

    public string ProductIcon { get; set; } = ShopItem.GetItem(itemKey).ProductIcon;

    /// <summary>
    /// Ru false selects the English fields; each initializer calls GetItem separately, so later
    /// changes to the ShopItem do not reach these strings.
    /// </summary>
    public string Title { get; set; } = !Ru ? ShopItem.GetItem(itemKey).EngTitle : ShopItem.GetItem(itemKey).Title;

    public string Description { get; set; } = !Ru ? ShopItem.GetItem(itemKey).EngDescription : ShopItem.GetItem(itemKey).Description;

    public string extraButtonText
    {
        get => _extraButtonText;
        set => OnPropertyChanged(ref _extraButtonText, value);
    }

    public bool HaveExtraButtonText
    {
        // Computed on each read from extraButtonText with no field of its own; an empty string
        // counts the same as null.
        get => !string.IsNullOrEmpty(extraButtonText);
    }

    private Func<Task>? _extraButtonCommand;

    public Func<Task>? ExtraButtonCommand
    {
        get => _extraButtonCommand;
        set
        {
            var result = OnPropertyChanging(ref _extraButtonCommand, value);

            //Если метод Set не запустит событие,то значение ниже останется прежним
            ExtraButtonClick = null;
            // ExtraButtonClick is a plain auto-property, so this assignment itself raises no
            // notification; it stores whatever OnPropertyChanging returned for the new delegate.
            ExtraButtonClick = result;
        }
    }

    public ICommand? ExtraButtonClick { get; set; }

    #region Loading State

    /// <summary>
    /// Starts true, so a new item shows as loading until a caller sets it false.
    /// </summary>
    private bool _priceLoading = true;
    public bool priceLoading
    {
        get => _priceLoading;
        set => OnPropertyChanged(ref _priceLoading, value);
    }

    private bool _isBuyed;
    public bool isBuyed
    {
        get => _isBuyed;
        set => OnPropertyChanged(ref _isBuyed, value);
    }

    private string _buyButtonSubtext = "";

    public string buyButtonSubtext
    {
        get => _buyButtonSubtext;
        set => OnPropertyChanged(ref _buyButtonSubtext, value);
    }

    public bool HaveBuyButtonSubtext
    {
        get => !string.IsNullOrEmpty(buyButtonSubtext);
    }

    /// <summary>
    /// Holds its own GetItem lookup for the same key, kept apart from the copied display strings
    /// above.
    /// </summary>
    public ShopItem original = ShopItem.GetItem(itemKey);

    #endregion Loading State

    #region Цена до

    private string? _priceBefore;

    public string? priceBefore
    {
        get => _priceBefore;
        set => OnPropertyChanged(ref _priceBefore, value);
    }
    #endregion Цена до
    #region Цена после
    private string? _priceAfter;
    /// <summary>
    /// Null until assigned, like priceBefore; both hold ready text, not numbers.
    /// </summary>
    public string? priceAfter
    {
        get => _priceAfter;
        set => OnPropertyChanged(ref _priceAfter, value);
    }
    #endregion Цена после
}
