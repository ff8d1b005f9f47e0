/*
 * Builds the terminal settings page in code, binding its name entry, cover row and preview overlay
 * to view-model properties.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    public partial class TerminalSettingPage : PrimaryContentPage
    {
        /// <summary>
        /// Children added later to rootGrid draw on top, so the busy layer covers the preview
        /// layer.
        /// </summary>
        private void InitializeComponent()
        {
            object Provide(IMarkupExtension extension) => extension.ProvideValue(null);
            string Translate(string key) => (string)Provide(new TranslateExtension { Text = key });
            ImageSource ImageResource(string source) => (ImageSource)Provide(new ImageResourceExtension { CreateFile = true, Source = source });

            var resources = new ResourceDictionary();
            var bytesToImageSourceConvert = Provide(new BytesToImageSourceConvertExtension());
            resources.Add("BytesToImageSourceConvert", bytesToImageSourceConvert);

            var lblBase = new Style(typeof(Label));
            lblBase.Setters.Add(new Setter { Property = Xamarin.Forms.View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            lblBase.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            resources.Add("LblBase", lblBase);

            var hasLeftMargin = new Style(typeof(Label)) { BasedOn = lblBase };
            hasLeftMargin.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(20, 10, 0, 10) });
            hasLeftMargin.Setters.Add(new Setter { Property = Xamarin.Forms.View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            hasLeftMargin.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            resources.Add("HasLeftMargin", hasLeftMargin);

            var noLeftMargin = new Style(typeof(Label)) { BasedOn = lblBase };
            noLeftMargin.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(0, 10, 20, 10) });
            noLeftMargin.Setters.Add(new Setter { Property = Xamarin.Forms.View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            noLeftMargin.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            resources.Add("NoLeftMargin", noLeftMargin);

            var boxViewStyle = new Style(typeof(BoxView));
            boxViewStyle.Setters.Add(new Setter { Property = Xamarin.Forms.View.VerticalOptionsProperty, Value = LayoutOptions.EndAndExpand });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#EEEEEE") });
            resources.Add(boxViewStyle);

            var liveImage = new Style(typeof(Image));
            liveImage.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(15, 5, 0, 0) });
            liveImage.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 10d });
            liveImage.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 30d });
            liveImage.Setters.Add(new Setter { Property = Xamarin.Forms.View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            resources.Add("LiveImage", liveImage);

            var shareImage = new Style(typeof(Image));
            shareImage.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(0, 5, 5, 0) });
            shareImage.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 35d });
            shareImage.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 35d });
            shareImage.Setters.Add(new Setter { Property = Xamarin.Forms.View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            resources.Add("ShareImage", shareImage);

            var flashPointImage = new Style(typeof(Image));
            flashPointImage.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(0, 5, 5, 0) });
            flashPointImage.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 5d });
            flashPointImage.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 5d });
            resources.Add("FlashPointImage", flashPointImage);

            var baseLabelStyle = new Style(typeof(Label));
            baseLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            baseLabelStyle.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(15, 0, 0, 5) });
            baseLabelStyle.Setters.Add(new Setter { Property = Xamarin.Forms.View.VerticalOptionsProperty, Value = LayoutOptions.End });
            baseLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            resources.Add("BaseLabelStyle", baseLabelStyle);

            var modelStyle = new Style(typeof(Label));
            modelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            modelStyle.Setters.Add(new Setter { Property = Xamarin.Forms.View.MarginProperty, Value = new Thickness(15, 0, 0, 17) });
            modelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            resources.Add("ModelStyle", modelStyle);

            var terminalInfoStackLayoutStyle = new Style(typeof(Grid));
            terminalInfoStackLayoutStyle.Setters.Add(new Setter { Property = Xamarin.Forms.View.VerticalOptionsProperty, Value = LayoutOptions.End });
            terminalInfoStackLayoutStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Gray });
            resources.Add("TemrinalInfoStackLayoutStyle", terminalInfoStackLayoutStyle);

            var rootGrid = new Grid { Resources = resources };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var titlebar = new CommonTitlebar
            {
                TitleText = Translate("TerminalInfos"),
                CommandText = Translate("Commit")
            };
            Grid.SetRow(titlebar, 0);
            titlebar.SetValue(CommonTitlebar.BackButtonVisibleProperty, false);
            titlebar.SetValue(CommonTitlebar.CommandModeProperty, CommandModeEnum.Text);
            titlebar.SetBinding(CommonTitlebar.CommandProperty, "SubmitCommand");
            rootGrid.Children.Add(titlebar);

            var contentGrid = new Grid
            {
                Margin = new Thickness(0, 10, 0, 0),
                RowSpacing = 5
            };
            Grid.SetRow(contentGrid, 1);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var noteLayout = new StackLayout
            {
                Margin = new Thickness(20, 0, 0, 0),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(noteLayout, 0);
            noteLayout.Children.Add(new Image
            {
                Source = ImageResource("ErrorInfo"),
                WidthRequest = 20
            });
            noteLayout.Children.Add(new Label
            {
                Text = Translate("AddTerminalInfoNote"),
                Style = lblBase,
                FontSize = 16
            });
            contentGrid.Children.Add(noteLayout);

            var infoGrid = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            Grid.SetRow(infoGrid, 1);
            for (var i = 0; i < 6; i++)
            {
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var terminalIdTitle = new Label
            {
                Text = Translate("TerminalId"),
                Style = hasLeftMargin
            };
            Grid.SetRow(terminalIdTitle, 0);
            Grid.SetColumn(terminalIdTitle, 0);
            infoGrid.Children.Add(terminalIdTitle);

            var terminalIdValue = new Label { Style = noLeftMargin };
            Grid.SetRow(terminalIdValue, 0);
            Grid.SetColumn(terminalIdValue, 1);
            terminalIdValue.SetBinding(Label.TextProperty, "TerminalName");
            infoGrid.Children.Add(terminalIdValue);

            var firstSeparator = new BoxView { HeightRequest = 1 };
            Grid.SetRow(firstSeparator, 1);
            Grid.SetColumn(firstSeparator, 0);
            Grid.SetColumnSpan(firstSeparator, 3);
            infoGrid.Children.Add(firstSeparator);

            var terminalNameTitle = new Label
            {
                Text = Translate("TerminalName"),
                Style = hasLeftMargin
            };
            Grid.SetRow(terminalNameTitle, 2);
            Grid.SetColumn(terminalNameTitle, 0);
            infoGrid.Children.Add(terminalNameTitle);

            var terminalNameEntry = new NoBorderEntry
            {
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 14,
                Margin = new Thickness(0, 0, 20, 0),
                VerticalOptions = LayoutOptions.Center,
                Placeholder = Translate("ClickToAddTerminalName")
            };
            Grid.SetRow(terminalNameEntry, 2);
            Grid.SetColumn(terminalNameEntry, 1);
            terminalNameEntry.SetBinding(Entry.TextProperty, "NewTerminalName");
            infoGrid.Children.Add(terminalNameEntry);

            var secondSeparator = new BoxView { HeightRequest = 1 };
            Grid.SetRow(secondSeparator, 3);
            Grid.SetColumn(secondSeparator, 0);
            Grid.SetColumnSpan(secondSeparator, 3);
            infoGrid.Children.Add(secondSeparator);

            var coverTab = new TabbedView();
            Grid.SetRow(coverTab, 4);
            Grid.SetColumn(coverTab, 0);
            Grid.SetColumnSpan(coverTab, 3);
            coverTab.SetBinding(TabbedView.CommandProperty, "ChangeCoverCommand");

            var coverGrid = new Grid();
            coverGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            coverGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            coverGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var coverTitle = new Label
            {
                Text = Translate("CoverImageWithoutColon"),
                Style = hasLeftMargin
            };
            Grid.SetColumn(coverTitle, 0);
            coverGrid.Children.Add(coverTitle);

            var coverImage = new Image
            {
                HeightRequest = 45,
                WidthRequest = 45,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(coverImage, 1);
            coverImage.SetBinding(Image.SourceProperty, new Binding("SmallTerminalCover", converter: (IValueConverter)bytesToImageSourceConvert));
            coverGrid.Children.Add(coverImage);

            var arrowImage = new Image
            {
                Source = ImageResource("RightArrow"),
                Margin = new Thickness(0, 0, 20, 0)
            };
            Grid.SetColumn(arrowImage, 2);
            coverGrid.Children.Add(arrowImage);

            coverTab.Content = coverGrid;
            infoGrid.Children.Add(coverTab);

            var thirdSeparator = new BoxView { HeightRequest = 1 };
            Grid.SetRow(thirdSeparator, 5);
            Grid.SetColumn(thirdSeparator, 0);
            Grid.SetColumnSpan(thirdSeparator, 3);
            infoGrid.Children.Add(thirdSeparator);

            contentGrid.Children.Add(infoGrid);

            var previewLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 0)
            };
            Grid.SetRow(previewLayout, 2);
            var previewLabel = new ClickableLabel
            {
                TextColor = (Color)Application.Current.Resources["Blue1"],
                Text = Translate("CheckPreview"),
                FontSize = 16
            };
            previewLabel.SetBinding(VisualElement.IsEnabledProperty, "PreviewCommand.IsEnabled");
            previewLabel.SetBinding(ClickableLabel.CommandProperty, "PreviewCommand");
            previewLayout.Children.Add(previewLabel);
            contentGrid.Children.Add(previewLayout);

            rootGrid.Children.Add(contentGrid);

            var previewGrid = new Grid { BackgroundColor = Color.FromHex("#AE7F7F7F") };
            Grid.SetRow(previewGrid, 0);
            Grid.SetRowSpan(previewGrid, 2);
            previewGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPreview");
            previewGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.25, GridUnitType.Star) });
            previewGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.35, GridUnitType.Star) });
            previewGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.1, GridUnitType.Star) });
            previewGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            previewGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) });
            previewGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            previewGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            previewGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

            var previewCard = new Grid();
            Grid.SetRow(previewCard, 1);
            Grid.SetColumn(previewCard, 1);
            previewCard.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var previewCover = new Image { Aspect = Aspect.AspectFill };
            previewCover.SetBinding(Image.SourceProperty, new Binding("SmallTerminalCover", converter: (IValueConverter)Provide(new BytesToImageSourceConvertExtension())));
            Grid.SetRow(previewCover, 0);
            previewCard.Children.Add(previewCover);

            var overlayGrid = new Grid();
            Grid.SetRow(overlayGrid, 0);
            overlayGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            overlayGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            overlayGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var stateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(stateLayout, 0);
            stateLayout.Children.Add(new Image
            {
                Source = ImageResource("LiveState"),
                Style = liveImage
            });
            var FlashImage = new Image
            {
                StyleId = "FlashImage",
                Source = ImageResource("FlashPoint"),
                Style = flashPointImage
            };
            stateLayout.Children.Add(FlashImage);
            overlayGrid.Children.Add(stateLayout);

            var terminalInfoGrid = new Grid { Style = terminalInfoStackLayoutStyle };
            Grid.SetRow(terminalInfoGrid, 2);
            terminalInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            terminalInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var modelLabel = new Label
            {
                Style = modelStyle,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            modelLabel.SetBinding(Label.TextProperty, "TerminalModel");
            Grid.SetColumn(modelLabel, 0);
            terminalInfoGrid.Children.Add(modelLabel);

            var displayInfoLabel = new Label
            {
                Style = baseLabelStyle,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            displayInfoLabel.SetBinding(Label.TextProperty, "TerminalDisplayInfo");
            Grid.SetColumn(displayInfoLabel, 0);
            terminalInfoGrid.Children.Add(displayInfoLabel);

            var shareButton = new Alsaren.vCloud.Mobile.View.Controls.Common.ImageButton
            {
                Image = ImageResource("Share"),
                Style = shareImage
            };
            Grid.SetColumn(shareButton, 1);
            terminalInfoGrid.Children.Add(shareButton);

            overlayGrid.Children.Add(terminalInfoGrid);
            previewCard.Children.Add(overlayGrid);
            previewGrid.Children.Add(previewCard);

            var closeButton = new PrimaryButton
            {
                NormalBackground = (Color)Application.Current.Resources["MainColor"],
                Text = Translate("Close"),
                FontSize = 16,
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            Grid.SetRow(closeButton, 3);
            Grid.SetColumn(closeButton, 1);
            closeButton.SetBinding(Button.CommandProperty, "EndPreviewCommand");
            previewGrid.Children.Add(closeButton);

            rootGrid.Children.Add(previewGrid);

            var busyGrid = new Grid
            {
                Padding = new Thickness(0),
                RowSpacing = 0,
                BackgroundColor = Color.FromHex("#0EEEEEEE")
            };
            Grid.SetRow(busyGrid, 0);
            Grid.SetRowSpan(busyGrid, 2);
            busyGrid.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            var rotateView = new RotateView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            rotateView.SetValue(RotateView.RotateWidthProperty, 50);
            busyGrid.Children.Add(rotateView);
            rootGrid.Children.Add(busyGrid);

            Content = rootGrid;
        }
    }
}
