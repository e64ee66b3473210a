/*
 * Builds the editor window's controls in code and arranges them, with no markup. InitializeLayout
 * creates every control held in the fields, plus the colour swatches and the context menu, and
 * subscribes the interactive ones to handlers defined elsewhere in the partial class. PlaceLayout
 * then sizes the borderless window and places those fields in a three-by-three root grid: title
 * bar on top, resource lists on the left, stage in the centre, property panels on the right,
 * button bar below. PlaceLayout must run after InitializeLayout, because it reads the fields and
 * casts the first 240 children of ColorPickGrid back to swatch borders. Place, AddRow and Line set
 * each control's position, margin and row.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfApplication2
{
    public partial class Window1 : Window
    {
        // window frame
        internal Border Border1;
        /// <summary>
        /// Title text. PlaceLayout adds it to the title bar after the docked buttons, so it sits at
        /// the left edge, ahead of them.
        /// </summary>
        internal TextBlock textBlock1;
        internal Button button1;
        /// <summary>
        /// PlaceLayout collapses it, so it takes no room in the title bar until something makes it
        /// visible. Its clicks go to Norbutton_Click.
        /// </summary>
        internal Button WinNorBt;
        internal Button button8;
        internal Button button9;

        // preview area and pages
        internal Grid Grid_;
        /// <summary>
        /// The white stage. It sits inside FlashGrid1 and listens to PreviewDragEnter, the
        /// tunnelling form of the event, so it sees a drag entering before any of its child
        /// elements do.
        /// </summary>
        internal Grid FlashGrid;
        internal Grid FlashGrid1;
        internal StackPanel stackPanel2;
        internal Button RemoveButton;
        internal Button FrontButton;
        internal Button BackButton;
        /// <summary>
        /// Centre column: one row for the stage buttons above a row for FlashGrid1. It defines no
        /// columns, so both rows share its single implicit column.
        /// </summary>
        internal Grid grid1;

        // resource lists
        internal Button Bg_Button;
        /// <summary>
        /// Background list. It is the only resource list wired to SelectionChanged; the others
        /// answer MouseDoubleClick.
        /// </summary>
        internal ListBox ListBox2;
        internal Button Pa_Button;
        internal ListBox ListBox3;
        internal Button Tb_Button;
        internal ListBox ListBox4;
        internal Button Cb_Button;
        internal ListBox ListBox1;
        internal Button Tl_Button;
        internal ListBox TitleListBox;
        internal Button Dp_Button;
        internal ListBox descriptionListBox;
        internal Button Mc_Button;
        internal ListBox ListBox6;
        internal Button Dt_Button;
        internal ListBox ListBox5;
        internal Button Txt_Button;
        /// <summary>
        /// Wraps gridSV so the seventeen stacked rows of the left column scroll when they grow
        /// taller than the window's body row.
        /// </summary>
        internal ScrollViewer scrollViewer1;
        /// <summary>
        /// Right-hand property grid with Auto, star and Auto columns. gridText is its first row,
        /// and PlaceLayout wraps it in an unnamed ScrollViewer.
        /// </summary>
        internal Grid GridTest;
        internal Grid gridSV;
        /// <summary>
        /// Text property block. It uses the same three-column scheme as GridTest and is nested as
        /// GridTest's first row.
        /// </summary>
        internal Grid gridText;

        // text properties
        internal Button New_Text;
        internal TextBox Text_Input;
        internal ComboBox TextColorCB;
        internal Button buttonColor;
        internal TextBox textBoxFont_size;
        /// <summary>
        /// Placed in column 1 of gridText, with textBoxFont_size in column 0. This is the reverse
        /// of the label, bar, box order used in GridTest.
        /// </summary>
        internal ScrollBar scrollBarFont_size;
        /// <summary>
        /// The four alignment radio buttons share one StackPanel built by Line and have no
        /// GroupName, so WPF groups them by that parent: checking one unchecks the other three.
        /// </summary>
        internal RadioButton radioButtonleft;
        internal RadioButton radioButtoncenter;
        internal RadioButton radioButtonjustify;
        internal RadioButton radioButtonright;
        internal CheckBox checkBoxbold;
        internal CheckBox checkBoxitalic;
        internal CheckBox checkBoxunderline;

        // filters
        internal TextBlock Filters;
        internal TextBlock Shadow;
        internal TextBlock Color;
        internal Button buttonC;
        internal TextBlock Distance;
        internal TextBlock Angle;
        /// <summary>
        /// The Angle, Alpha, Blur and Strength rows are wired only through their sliders'
        /// ValueChanged; their text boxes get no handlers in InitializeLayout.
        /// </summary>
        internal Slider sliderAngle;
        internal TextBlock Alpha;
        internal Slider sliderAlpha;
        internal TextBox textBoxAlpha;
        internal TextBlock textBlockBlur;
        internal Slider sliderBlur;
        internal TextBox textBoxBlur;
        internal TextBlock Strength;
        internal Slider sliderStrength;
        internal TextBox textBoxStrength;

        // entrance and exit effects
        internal TextBlock Entrance_Effect;
        internal TextBlock Effect_Name;
        internal ComboBox comboBoxEffect_Name;
        internal TextBlock Entrance_Name;
        internal TextBlock Effect_Duration;
        internal TextBlock Show;
        internal TextBlock Duration;
        internal TextBlock Exit_Effect;
        internal TextBlock Effect_Name1;
        internal ComboBox comboBoxEffect_Name1;
        internal TextBlock Exit_Duration1;

        // interaction
        internal TextBlock Interaction;
        internal TextBlock Specified_Loop_Times;
        internal CheckBox checkBoxSpecified_Loop_Times;
        internal TextBlock Loop_Time;
        internal TextBlock VisibleAfter_Loop_Over;
        internal CheckBox checkBoxVisibleAfter_Loop_Over;
        /// <summary>
        /// Distance pairs a TextBox with a ScrollBar, like the timing rows below. The box answers
        /// KeyDown, LostFocus and TextChanged, and the bar answers ValueChanged, each through its
        /// own handler.
        /// </summary>
        internal TextBox textBoxDistance;
        internal ScrollBar scrollBarDistance;
        internal TextBox textBoxAngle;
        internal TextBox textBoxEntrance_Time;
        internal ScrollBar scrollBarEntrance_Time;
        internal TextBox textBoxEffect_Duration;
        internal ScrollBar scrollBartextBoxEffect_Duration;
        internal TextBox textBoxDuration;
        internal ScrollBar scrollBarDuration;
        internal TextBox textBoxExit_Duration;
        internal ScrollBar scrollBarExit_Duration;
        internal TextBox textBoxLoop_Time;
        internal ScrollBar scrollBarLoop_Time;

        // color picker
        internal Grid ColorPick;
        /// <summary>
        /// PlaceLayout fixes its width at 40 pixels. It shares the picker's first row with
        /// ColorPtextBox.
        /// </summary>
        internal Grid ColorShowGrid;
        internal TextBox ColorPtextBox;
        /// <summary>
        /// Holds exactly 240 Border swatches. InitializeLayout adds them, and PlaceLayout positions
        /// and colours each one by its child index.
        /// </summary>
        internal Grid ColorPickGrid;

        // menu
        internal Button helpbt;
        /// <summary>
        /// Holds seven items in this order: aboutMenu, AutoMenu, EnMenu, CHMenu, FrMenu, JaMenu,
        /// orderMenu.
        /// </summary>
        internal ContextMenu contextMenu;
        internal MenuItem AutoMenu;
        internal MenuItem EnMenu;
        internal MenuItem CHMenu;
        internal MenuItem FrMenu;
        internal MenuItem JaMenu;

        // bottom bar
        internal DockPanel stackPanel1;
        internal Button button10;
        internal Button button12;
        internal Button button11;
        internal Button button14;

        /// <summary>
        /// Create the named controls and hook up their events
        /// </summary>
        private void InitializeLayout()
        {
            // Window-level events come first. Each control below is subscribed right after it is
            // constructed, before PlaceLayout gives it a parent.
            this.Loaded += new RoutedEventHandler(WindowLoaded);
            this.SizeChanged += new SizeChangedEventHandler(WindowChanged);

            // window frame
            Border1 = new Border();
            // The window has no system caption (PlaceLayout sets WindowStyle.None), so a left
            // press on this blue title border is routed to DragWindow instead.
            Border1.MouseLeftButtonDown += new MouseButtonEventHandler(DragWindow);
            textBlock1 = new TextBlock();
            button1 = new Button();
            button1.Click += new RoutedEventHandler(button1_Click);
            WinNorBt = new Button();
            WinNorBt.Click += new RoutedEventHandler(Norbutton_Click);
            button8 = new Button();
            button8.Click += new RoutedEventHandler(WindowClose);
            button9 = new Button();
            button9.Click += new RoutedEventHandler(button9_Click);

            // preview area and pages
            Grid_ = new Grid();
            FlashGrid = new Grid();
            FlashGrid.PreviewDragEnter += new DragEventHandler(FlashGrid_PreviewDragEnter);
            FlashGrid1 = new Grid();
            stackPanel2 = new StackPanel();
            RemoveButton = new Button();
            RemoveButton.Click += new RoutedEventHandler(Remove_Click);
            FrontButton = new Button();
            FrontButton.Click += new RoutedEventHandler(Front_Click);
            BackButton = new Button();
            BackButton.Click += new RoutedEventHandler(Back_Click);
            grid1 = new Grid();

            // resource lists
            Bg_Button = new Button();
            // Each category button is created just before its list. Every button has its own Click
            // handler, but seven of the lists share ListBox_MouseDoubleClick.
            Bg_Button.Click += new RoutedEventHandler(button2_Click);
            ListBox2 = new ListBox();
            ListBox2.SelectionChanged += new SelectionChangedEventHandler(ListBox2_SelectionChanged);
            Pa_Button = new Button();
            Pa_Button.Click += new RoutedEventHandler(button3_Click);
            ListBox3 = new ListBox();
            // Shared double-click handler. ListBox3, ListBox4, ListBox1, TitleListBox,
            // descriptionListBox, ListBox6 and ListBox5 all feed it, so it can tell them apart
            // only through the sender.
            ListBox3.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Tb_Button = new Button();
            Tb_Button.Click += new RoutedEventHandler(button4_Click);
            ListBox4 = new ListBox();
            ListBox4.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Cb_Button = new Button();
            Cb_Button.Click += new RoutedEventHandler(button5_Click);
            ListBox1 = new ListBox();
            ListBox1.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Tl_Button = new Button();
            Tl_Button.Click += new RoutedEventHandler(Title_Click);
            TitleListBox = new ListBox();
            TitleListBox.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Dp_Button = new Button();
            Dp_Button.Click += new RoutedEventHandler(Description_Click);
            descriptionListBox = new ListBox();
            descriptionListBox.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Mc_Button = new Button();
            Mc_Button.Click += new RoutedEventHandler(button7_Click);
            ListBox6 = new ListBox();
            ListBox6.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Dt_Button = new Button();
            Dt_Button.Click += new RoutedEventHandler(Decoration_Click);
            ListBox5 = new ListBox();
            ListBox5.MouseDoubleClick += new MouseButtonEventHandler(ListBox_MouseDoubleClick);
            Txt_Button = new Button();
            Txt_Button.Click += new RoutedEventHandler(Txt_Button_Click);
            scrollViewer1 = new ScrollViewer();
            GridTest = new Grid();
            gridSV = new Grid();
            gridText = new Grid();

            // text properties
            New_Text = new Button();
            New_Text.Click += new RoutedEventHandler(New_Text_Click);
            Text_Input = new TextBox();
            Text_Input.TextChanged += new TextChangedEventHandler(Text_Input_TextChanged);
            TextColorCB = new ComboBox();
            TextColorCB.SelectionChanged += new SelectionChangedEventHandler(TextColorCB_SelectionChanged);
            buttonColor = new Button();
            buttonColor.Click += new RoutedEventHandler(buttonColor_Click);
            // buttonColor handles both Click and LostFocus, as buttonC does in the filters
            // section. PlaceLayout sets both of these buttons to 40 pixels wide.
            buttonColor.LostFocus += new RoutedEventHandler(buttonColor_LostFocus);
            textBoxFont_size = new TextBox();
            // A font size change can arrive four ways: LostFocus and KeyDown on the box,
            // TextChanged on every edit, and ValueChanged on the scroll bar beside it.
            textBoxFont_size.LostFocus += new RoutedEventHandler(textBoxFont_size_LostFocus);
            textBoxFont_size.KeyDown += new KeyEventHandler(textBoxFont_size_KeyDown);
            textBoxFont_size.TextChanged += new TextChangedEventHandler(textBoxFont_size_TextChanged);
            scrollBarFont_size = new ScrollBar();
            scrollBarFont_size.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBarFont_size_ValueChanged);
            radioButtonleft = new RadioButton();
            // All four alignment buttons raise the same Checked handler, and none has an Unchecked
            // handler. Only the newly chosen button reports a change.
            radioButtonleft.Checked += new RoutedEventHandler(radioButtonleft_Checked);
            radioButtoncenter = new RadioButton();
            radioButtoncenter.Checked += new RoutedEventHandler(radioButtonleft_Checked);
            radioButtonjustify = new RadioButton();
            radioButtonjustify.Checked += new RoutedEventHandler(radioButtonleft_Checked);
            radioButtonright = new RadioButton();
            radioButtonright.Checked += new RoutedEventHandler(radioButtonleft_Checked);
            checkBoxbold = new CheckBox();
            // Bold, italic and underline share one Checked and one Unchecked handler, so those
            // handlers can tell which style changed only from the sender or from the boxes'
            // IsChecked.
            checkBoxbold.Checked += new RoutedEventHandler(checkBoxbold_Checked);
            checkBoxbold.Unchecked += new RoutedEventHandler(checkBoxbold_Unchecked);
            checkBoxitalic = new CheckBox();
            checkBoxitalic.Checked += new RoutedEventHandler(checkBoxbold_Checked);
            checkBoxitalic.Unchecked += new RoutedEventHandler(checkBoxbold_Unchecked);
            checkBoxunderline = new CheckBox();
            checkBoxunderline.Checked += new RoutedEventHandler(checkBoxbold_Checked);
            checkBoxunderline.Unchecked += new RoutedEventHandler(checkBoxbold_Unchecked);

            // filters
            Filters = new TextBlock();
            Shadow = new TextBlock();
            Color = new TextBlock();
            buttonC = new Button();
            buttonC.Click += new RoutedEventHandler(buttonC_Click);
            buttonC.LostFocus += new RoutedEventHandler(buttonC_LostFocus);
            Distance = new TextBlock();
            Angle = new TextBlock();
            sliderAngle = new Slider();
            sliderAngle.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderAngle_ValueChanged);
            Alpha = new TextBlock();
            sliderAlpha = new Slider();
            sliderAlpha.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderAlpha_ValueChanged);
            textBoxAlpha = new TextBox();
            textBlockBlur = new TextBlock();
            sliderBlur = new Slider();
            sliderBlur.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderBlur_ValueChanged);
            textBoxBlur = new TextBox();
            Strength = new TextBlock();
            sliderStrength = new Slider();
            sliderStrength.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderStrength_ValueChanged);
            textBoxStrength = new TextBox();

            // entrance and exit effects
            Entrance_Effect = new TextBlock();
            Effect_Name = new TextBlock();
            comboBoxEffect_Name = new ComboBox();
            // The entrance and exit effect lists each have their own SelectionChanged handler.
            comboBoxEffect_Name.SelectionChanged += new SelectionChangedEventHandler(comboBoxEffect_Name_SelectionChanged);
            Entrance_Name = new TextBlock();
            Effect_Duration = new TextBlock();
            Show = new TextBlock();
            Duration = new TextBlock();
            Exit_Effect = new TextBlock();
            Effect_Name1 = new TextBlock();
            comboBoxEffect_Name1 = new ComboBox();
            comboBoxEffect_Name1.SelectionChanged += new SelectionChangedEventHandler(comboBoxEffect_Name1_SelectionChanged);
            Exit_Duration1 = new TextBlock();

            // interaction
            Interaction = new TextBlock();
            Specified_Loop_Times = new TextBlock();
            checkBoxSpecified_Loop_Times = new CheckBox();
            // Both loop options react to Checked and to Unchecked, with a separate handler for
            // each direction.
            checkBoxSpecified_Loop_Times.Checked += new RoutedEventHandler(checkBoxSpecified_Loop_Times_Checked);
            checkBoxSpecified_Loop_Times.Unchecked += new RoutedEventHandler(checkBoxSpecified_Loop_Times_Unchecked);
            Loop_Time = new TextBlock();
            VisibleAfter_Loop_Over = new TextBlock();
            checkBoxVisibleAfter_Loop_Over = new CheckBox();
            checkBoxVisibleAfter_Loop_Over.Checked += new RoutedEventHandler(checkBoxVisibleAfter_Loop_Over_Checked);
            checkBoxVisibleAfter_Loop_Over.Unchecked += new RoutedEventHandler(checkBoxVisibleAfter_Loop_Over_Unchecked);
            textBoxDistance = new TextBox();
            textBoxDistance.KeyDown += new KeyEventHandler(textBoxDistance_KeyDown);
            textBoxDistance.LostFocus += new RoutedEventHandler(textBoxDistance_LostFocus);
            textBoxDistance.TextChanged += new TextChangedEventHandler(textBoxDistance_TextChanged);
            scrollBarDistance = new ScrollBar();
            scrollBarDistance.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBarDistance_ValueChanged);
            textBoxAngle = new TextBox();
            textBoxEntrance_Time = new TextBox();
            // Each of the five timing boxes from here on gets KeyDown, LostFocus and TextChanged
            // handlers, and its scroll bar gets ValueChanged, all specific to that control.
            textBoxEntrance_Time.KeyDown += new KeyEventHandler(textBoxEntrance_Time_KeyDown);
            textBoxEntrance_Time.LostFocus += new RoutedEventHandler(textBoxEntrance_Time_LostFocus);
            textBoxEntrance_Time.TextChanged += new TextChangedEventHandler(textBoxEntrance_Time_TextChanged);
            scrollBarEntrance_Time = new ScrollBar();
            scrollBarEntrance_Time.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBarEntrance_Time_ValueChanged);
            textBoxEffect_Duration = new TextBox();
            textBoxEffect_Duration.LostFocus += new RoutedEventHandler(textBoxEffect_Duration_LostFocus);
            textBoxEffect_Duration.KeyDown += new KeyEventHandler(textBoxEffect_Duration_KeyDown);
            textBoxEffect_Duration.TextChanged += new TextChangedEventHandler(textBoxEffect_Duration_TextChanged);
            scrollBartextBoxEffect_Duration = new ScrollBar();
            // This scroll bar belongs with textBoxEffect_Duration; PlaceLayout puts the two in the
            // same row.
            scrollBartextBoxEffect_Duration.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBartextBoxEffect_Duration_ValueChanged);
            textBoxDuration = new TextBox();
            textBoxDuration.LostFocus += new RoutedEventHandler(textBoxDuration_LostFocus);
            textBoxDuration.TextChanged += new TextChangedEventHandler(textBoxDuration_TextChanged);
            textBoxDuration.KeyDown += new KeyEventHandler(textBoxDuration_KeyDown);
            scrollBarDuration = new ScrollBar();
            scrollBarDuration.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBarDuration_ValueChanged);
            textBoxExit_Duration = new TextBox();
            textBoxExit_Duration.KeyDown += new KeyEventHandler(textBoxExit_Duration_KeyDown);
            textBoxExit_Duration.LostFocus += new RoutedEventHandler(textBoxExit_Duration_LostFocus);
            textBoxExit_Duration.TextChanged += new TextChangedEventHandler(textBoxExit_Duration_TextChanged);
            scrollBarExit_Duration = new ScrollBar();
            scrollBarExit_Duration.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBarExit_Duration_ValueChanged);
            textBoxLoop_Time = new TextBox();
            textBoxLoop_Time.KeyDown += new KeyEventHandler(textBoxLoop_Time_KeyDown);
            textBoxLoop_Time.LostFocus += new RoutedEventHandler(textBoxLoop_Time_LostFocus);
            textBoxLoop_Time.TextChanged += new TextChangedEventHandler(textBoxLoop_Time_TextChanged);
            scrollBarLoop_Time = new ScrollBar();
            scrollBarLoop_Time.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBarLoop_Time_ValueChanged);

            // color picker with its 240 swatches
            ColorPick = new Grid();
            ColorShowGrid = new Grid();
            ColorPtextBox = new TextBox();
            ColorPickGrid = new Grid();
            // Exactly 240 swatches, one for each cell of the 20-by-12 grid that PlaceLayout
            // builds. Their order as children is their identity, because PlaceLayout later finds
            // swatch i at Children[i].
            for (int i = 0; i < 240; i++)
            {
                Border swatch = new Border();
                // Every swatch shares the same three handlers, so the hover and click code can
                // tell swatches apart only through the sender.
                swatch.MouseEnter += new MouseEventHandler(Border_MouseEnter);
                swatch.MouseLeave += new MouseEventHandler(Border_MouseLeave);
                swatch.MouseLeftButtonDown += new MouseButtonEventHandler(Border_MouseLeftButtonDown);
                ColorPickGrid.Children.Add(swatch);
            }

            // menu
            helpbt = new Button();
            helpbt.Click += new RoutedEventHandler(BtnMenu_Click);
            helpbt.Initialized += new EventHandler(btnMenu_Initialized);
            contextMenu = new ContextMenu();
            // A local rather than a field, so after the Add below it is reachable only through
            // contextMenu.Items, as orderMenu is.
            MenuItem aboutMenu = new MenuItem();
            aboutMenu.Click += new RoutedEventHandler(Syrofen_Click);
            contextMenu.Items.Add(aboutMenu);
            AutoMenu = new MenuItem();
            AutoMenu.Click += new RoutedEventHandler(Auto_Click);
            contextMenu.Items.Add(AutoMenu);
            EnMenu = new MenuItem();
            EnMenu.Click += new RoutedEventHandler(En_Click);
            contextMenu.Items.Add(EnMenu);
            CHMenu = new MenuItem();
            CHMenu.Click += new RoutedEventHandler(CH_Click);
            contextMenu.Items.Add(CHMenu);
            FrMenu = new MenuItem();
            FrMenu.Click += new RoutedEventHandler(Fr_Click);
            contextMenu.Items.Add(FrMenu);
            JaMenu = new MenuItem();
            JaMenu.Click += new RoutedEventHandler(Ja_Click);
            contextMenu.Items.Add(JaMenu);
            MenuItem orderMenu = new MenuItem();
            orderMenu.Click += new RoutedEventHandler(Order_Click);
            contextMenu.Items.Add(orderMenu);

            // bottom bar
            stackPanel1 = new DockPanel();
            button10 = new Button();
            button10.Click += new RoutedEventHandler(button10_Click);
            button12 = new Button();
            button12.Click += new RoutedEventHandler(button12_Click_1);
            button11 = new Button();
            button11.Click += new RoutedEventHandler(button11_Click);
            button14 = new Button();
            button14.Click += new RoutedEventHandler(button14_Click);
        }

        /// <summary>
        /// Places the controls that InitializeLayout creates in the window
        /// </summary>
        private void PlaceLayout()
        {
            // Initial size is 1100 by 760. With the side columns fixed at 200 and 300 below, the
            // centre column starts at 1100 − 200 − 300 = 600 pixels before margins, and it takes
            // every later width change.
            Width = 1100;
            Height = 760;
            // No system chrome. The title bar and window buttons built below take its place, and
            // Border1 handles dragging.
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.CanResize;
            Content = Grid_;
            // Root rows: title Auto, body star, bottom bar Auto. Only the body row stretches with
            // the window height.
            Grid_.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid_.RowDefinitions.Add(new RowDefinition());
            Grid_.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Columns: 200 pixels for the resource lists, star for the stage, 300 for the property
            // panels.
            Grid_.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });
            Grid_.ColumnDefinitions.Add(new ColumnDefinition());
            Grid_.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(300) });
            // gridText, GridTest and ColorPick share the three-column scheme that AddRow relies
            // on: a label in Auto column 0, the main control stretching in star column 1, a value
            // box in Auto column 2.
            foreach (Grid grid in new Grid[] { gridText, GridTest, ColorPick })
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }

            // title bar: the title at the left, the help and window buttons at the right
            DockPanel titleBar = new DockPanel { LastChildFill = false };
            Border1.Background = Brushes.SteelBlue;
            Border1.Child = titleBar;
            textBlock1.Foreground = Brushes.White;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            button1.Content = "\u2013";
            button9.Content = "\u25A1";
            WinNorBt.Content = "\u2750";
            // A collapsed element takes no space, so at first the right-docked strip shows four
            // buttons rather than five.
            WinNorBt.Visibility = Visibility.Collapsed;
            button8.Content = "\u2715";
            // Each new right-docked child sits to the left of the one before it. Read from the
            // left, the order is helpbt, button1, button9, WinNorBt, button8, with button8 at the
            // far right.
            foreach (Button button in new Button[] { button8, WinNorBt, button9, button1, helpbt })
            {
                DockPanel.SetDock(button, Dock.Right);
                titleBar.Children.Add(button);
            }
            // No Dock is set, so it docks left by default, at the left edge of the bar.
            titleBar.Children.Add(textBlock1);
            // Row 0, column 0, spanning all three columns.
            Place(Grid_, Border1, 0, 0, 3);

            // left column: each category button followed by its list
            scrollViewer1.Content = gridSV;
            // Seventeen rows: eight pairs of category button and list, then Txt_Button alone.
            // gridSV defines no columns, so every cell lands in its single implicit column.
            foreach (FrameworkElement element in new FrameworkElement[] { Bg_Button, ListBox2, Pa_Button, ListBox3, Tb_Button, ListBox4, Cb_Button, ListBox1, Tl_Button, TitleListBox, Dp_Button, descriptionListBox, Mc_Button, ListBox6, Dt_Button, ListBox5, Txt_Button })
            {
                AddRow(gridSV, element);
            }
            HeightChange(0);
            Place(Grid_, scrollViewer1, 1, 0, 1);

            // centre column: the stage buttons above the stage
            stackPanel2.Orientation = Orientation.Horizontal;
            stackPanel2.Children.Add(RemoveButton);
            stackPanel2.Children.Add(FrontButton);
            stackPanel2.Children.Add(BackButton);
            // FlashGrid keeps a white background. FlashGrid1 wraps it and becomes grid1's second
            // row.
            FlashGrid.Background = Brushes.White;
            FlashGrid1.Children.Add(FlashGrid);
            AddRow(grid1, stackPanel2);
            AddRow(grid1, FlashGrid1);
            Place(Grid_, grid1, 1, 1, 1);

            // right column: text properties, then filters, effects and interaction beside their labels
            AddRow(GridTest, gridText);
            // Two-cell rows fill columns 0 and 1 and leave Auto column 2 empty.
            AddRow(gridText, New_Text, Text_Input);
            AddRow(gridText, buttonColor, TextColorCB);
            AddRow(gridText, textBoxFont_size, scrollBarFont_size);
            // Line packs several controls into one StackPanel, so AddRow sees a single cell that
            // spans the three columns.
            AddRow(gridText, Line(radioButtonleft, radioButtoncenter, radioButtonjustify, radioButtonright));
            AddRow(gridText, Line(checkBoxbold, checkBoxitalic, checkBoxunderline));
            AddRow(GridTest, Filters);
            AddRow(GridTest, Shadow);
            AddRow(GridTest, Color, buttonC);
            // Three-cell rows follow the scheme: label in column 0, ScrollBar or Slider stretching
            // in column 1, TextBox in column 2.
            AddRow(GridTest, Distance, scrollBarDistance, textBoxDistance);
            AddRow(GridTest, Angle, sliderAngle, textBoxAngle);
            AddRow(GridTest, Alpha, sliderAlpha, textBoxAlpha);
            AddRow(GridTest, textBlockBlur, sliderBlur, textBoxBlur);
            AddRow(GridTest, Strength, sliderStrength, textBoxStrength);
            // Header rows such as Entrance_Effect, Show, Exit_Effect and Interaction hold one
            // TextBlock spanning the full width.
            AddRow(GridTest, Entrance_Effect);
            AddRow(GridTest, Effect_Name, comboBoxEffect_Name);
            AddRow(GridTest, Entrance_Name, scrollBarEntrance_Time, textBoxEntrance_Time);
            AddRow(GridTest, Effect_Duration, scrollBartextBoxEffect_Duration, textBoxEffect_Duration);
            AddRow(GridTest, Show);
            AddRow(GridTest, Duration, scrollBarDuration, textBoxDuration);
            AddRow(GridTest, Exit_Effect);
            AddRow(GridTest, Effect_Name1, comboBoxEffect_Name1);
            AddRow(GridTest, Exit_Duration1, scrollBarExit_Duration, textBoxExit_Duration);
            AddRow(GridTest, Interaction);
            AddRow(GridTest, Specified_Loop_Times, checkBoxSpecified_Loop_Times);
            AddRow(GridTest, Loop_Time, scrollBarLoop_Time, textBoxLoop_Time);
            AddRow(GridTest, VisibleAfter_Loop_Over, checkBoxVisibleAfter_Loop_Over);
            // Chained assignment sets both colour buttons to 40 pixels. With Place's margin of 2
            // on each side, column 0 of gridText and of GridTest is at least 40 + 2 + 2 = 44
            // pixels wide.
            buttonColor.Width = buttonC.Width = 40;
            // GridTest gets its own unnamed ScrollViewer in the body row, right column. No field
            // keeps a reference to that viewer.
            Place(Grid_, new ScrollViewer { Content = GridTest }, 1, 2, 1);

            // colour picker, over the right column until a colour button opens it
            ColorPick.Background = Brushes.White;
            ColorPick.VerticalAlignment = VerticalAlignment.Top;
            ColorPick.Visibility = Visibility.Collapsed;
            ColorShowGrid.Width = 40;
            // 20 columns of 12 pixels here and 12 rows of 12 pixels below give 20 × 12 = 240
            // cells, 240 by 144 pixels, one per swatch.
            for (int i = 0; i < 20; i++)
            {
                ColorPickGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12) });
            }
            for (int i = 0; i < 12; i++)
            {
                ColorPickGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(12) });
            }
            // swatch i: the web-safe colours below 216, then greys from black to white
            for (int i = 0; i < 240; i++)
            {
                // Relies on InitializeLayout having added the swatches as the first 240 children,
                // in order. Any other kind of child at these indexes would make the cast throw.
                Border swatch = (Border)ColorPickGrid.Children[i];
                // Swatches are placed row by row: swatch 45 goes to row 45 / 20 = 2 and column 45
                // % 20 = 5, and swatch 239 lands in row 11, column 19.
                Grid.SetRow(swatch, i / 20);
                Grid.SetColumn(swatch, i % 20);
                // Grey ramp for the last 24 swatches: i = 216 gives 0 and i = 239 gives 255 × 23 /
                // 23 = 255. For i below 216 the value is negative, but the branch below never uses
                // it.
                int grey = 255 * (i - 216) / 23;
                // Web-safe case: i / 36, i / 6 % 6 and i % 6 are the base-6 digits of i, each
                // scaled by 51 to a value from 0 to 255. For i = 43, red is 51 × 1, green is 51 ×
                // (7 % 6) and blue is 51 × 1, all 51; i = 215 gives 255 for all three.
                swatch.Background = new SolidColorBrush(i < 216
                    ? System.Windows.Media.Color.FromRgb((byte)(51 * (i / 36)), (byte)(51 * (i / 6 % 6)), (byte)(51 * (i % 6)))
                    : System.Windows.Media.Color.FromRgb((byte)grey, (byte)grey, (byte)grey));
            }
            // The first row pairs the 40-pixel ColorShowGrid in column 0 with ColorPtextBox. The
            // swatch grid spans the second row.
            AddRow(ColorPick, ColorShowGrid, ColorPtextBox);
            AddRow(ColorPick, ColorPickGrid);
            // Same body row and right column as the property panel's viewer.
            Place(Grid_, ColorPick, 1, 2, 1);

            // bottom bar
            stackPanel1.LastChildFill = false;
            foreach (Button button in new Button[] { button10, button12, button11, button14 })
            {
                stackPanel1.Children.Add(button);
            }
            // Row 2, across all three columns.
            Place(Grid_, stackPanel1, 2, 0, 3);
        }

        /// <summary>
        /// Sets a margin of 2 on every side, replacing any earlier Margin, then sets row, column
        /// and span, and finally adds the element to grid.Children. Children.Add throws for an
        /// element that already has a parent, so each control is placed only once.
        /// </summary>
        private static void Place(Grid grid, FrameworkElement element, int row, int column, int columnSpan)
        {
            element.Margin = new Thickness(2);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            Grid.SetColumnSpan(element, columnSpan);
            grid.Children.Add(element);
        }

        /// <summary>
        /// Adds a row to the grid with one cell a column; a single cell spans three columns.
        /// </summary>
        private static void AddRow(Grid grid, params FrameworkElement[] cells)
        {
            // The new row has Auto height, and its index is the row count minus one after the Add:
            // the fourth call on an empty grid puts its cells in row 3.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int i = 0; i < cells.Length; i++)
            {
                // Cell i goes to column i. A lone cell spans 3 columns and every other cell spans
                // 1, so callers pass at most three cells to match the three-column grids.
                Place(grid, cells[i], grid.RowDefinitions.Count - 1, i, cells.Length == 1 ? 3 : 1);
            }
        }

        /// <summary>
        /// Packs elements left to right into a new horizontal StackPanel so AddRow treats them as
        /// one cell. The elements become children of that panel, so none of them may already have a
        /// parent.
        /// </summary>
        private static StackPanel Line(params UIElement[] elements)
        {
            StackPanel line = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (UIElement element in elements)
            {
                line.Children.Add(element);
            }
            return line;
        }
    }
}
