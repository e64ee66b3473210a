/*
 * Runs a template editor window that hosts a Flash movie inside a WindowsFormsHost and drives it
 * with XML invoke requests. Every property change or command from the side panel passes through
 * CallMovie, which drops calls until the window has loaded. Each value box and its scroll bar keep
 * each other in step through KeepDigits, MoveToBar and ShowValue. Resource lists are filled from
 * folders under the editor folder, and HeightChange opens them one at a time. Once the window has
 * loaded, a window message hook copies a chosen template file into place and rebuilds the Flash
 * control; g_width and g_height hold the stage size shared by that hook, the canvas dialog and
 * SetStageSize.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using AxShockwaveFlashObjects;
using System.Windows.Forms.Integration;
using System.IO;
using System.Xml;
using System.Security;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace WpfApplication2
{
    /// <summary>
    /// Window1 的交互逻辑
    /// </summary>

    public partial class Window1 : Window
    {
        /// <summary>
        /// The host window name from the first command-line argument, or empty when there is none;
        /// FatFolderName derives the data folder name from it.
        /// </summary>
        private string g_FatWinName;
        /// <summary>
        /// The working directory at start-up, which is the base of every editor path and of the
        /// template.xml target in WndProc.
        /// </summary>
        private string g_CurrentPath;
        /// <summary>
        /// Full path of the editor movie, loaded at start and again each time WndProc rebuilds the
        /// control.
        /// </summary>
        private string g_swfPath;
        /// <summary>
        /// Stage width in pixels, 640 at start; button10_Click and WndProc change it, and
        /// SetStageSize applies it to both grids.
        /// </summary>
        private int g_width;
        /// <summary>
        /// Stage height in pixels, 480 at start, kept together with g_width.
        /// </summary>
        private int g_height;
        /// <summary>
        /// The one host reused for every Flash control; WndProc swaps only its child.
        /// </summary>
        private WindowsFormsHost host;
        /// <summary>
        /// WndProc replaces this with a new instance, so code must reach the control through this
        /// field rather than keep its own reference.
        /// </summary>
        private AxShockwaveFlash axShockwaveFlash1;
        /// <summary>
        /// The number of the category whose list is open.
        /// </summary>
        private int _mark;
        /// <summary>
        /// The colour button that opened the colour picker.
        /// </summary>
        private Button g_ColorButton;

        public Window1()
        {
            // ApplyTexts reads the control fields by reflection and sets texts on them, so it
            // comes after the two layout calls.
            InitializeLayout();
            PlaceLayout();
            ApplyTexts();
            // Marks the system-language item as checked, which matches Resources.Culture being
            // left unset.
            AutoMenu.IsChecked = true;

            // Any setProperty call that these start values trigger is dropped by CallMovie,
            // because the window has not loaded yet; for example, font size starts at 12 within a
            // range of 8 to 72.
            SetRange(scrollBarFont_size, textBoxFont_size, 8, 72, 12);
            // Each colour choice is drawn as a 40 by 14 border whose background binds to the item
            // itself, since an empty Binding uses the data context, and for a list item that is
            // the Brush.
            FrameworkElementFactory colorSwatch = new FrameworkElementFactory(typeof(Border));
            colorSwatch.SetValue(WidthProperty, 40.0);
            colorSwatch.SetValue(HeightProperty, 14.0);
            colorSwatch.SetBinding(Border.BackgroundProperty, new Binding());
            TextColorCB.ItemTemplate = new DataTemplate { VisualTree = colorSwatch };
            // Six fixed brushes; ColorText later reads them as solid colours, for example
            // Brushes.Lime becomes #00FF00.
            TextColorCB.ItemsSource = new Brush[] { Brushes.Black, Brushes.White, Brushes.Red, Brushes.Yellow, Brushes.Lime, Brushes.Blue };

            SetRange(scrollBarDistance, textBoxDistance, 0, 30, 4);
            SetRange(sliderAngle, textBoxAngle, 0, 360, 45);
            SetRange(sliderAlpha, textBoxAlpha, 0, 100, 100);
            SetRange(sliderBlur, textBoxBlur, 0, 20, 4);
            SetRange(sliderStrength, textBoxStrength, 0, 10, 1);
            // Entrance time starts at 0, which can equal the bar's current value and then raises
            // no ValueChanged; SetRange writes the box text itself for that case.
            SetRange(scrollBarEntrance_Time, textBoxEntrance_Time, 0, 60, 0);
            SetRange(scrollBartextBoxEffect_Duration, textBoxEffect_Duration, 0, 10, 1);
            SetRange(scrollBarDuration, textBoxDuration, 1, 60, 5);
            SetRange(scrollBarExit_Duration, textBoxExit_Duration, 0, 10, 1);
            // Loop count stays between 1 and 99, and the box and bar stay disabled until the loop
            // check box is checked.
            SetRange(scrollBarLoop_Time, textBoxLoop_Time, 1, 99, 1);
            textBoxLoop_Time.IsEnabled = scrollBarLoop_Time.IsEnabled = false;
            // Both effect lists get the same six names, and the selected name is sent to the movie
            // unchanged.
            foreach (string effect in new string[] { "None", "Fade", "Fly", "Zoom", "Rotate", "Blur" })
            {
                comboBoxEffect_Name.Items.Add(effect);
                comboBoxEffect_Name1.Items.Add(effect);
            }

            // args[0] is the program path, so the host's window name is the first real argument.
            string[] args = Environment.GetCommandLineArgs();
            g_FatWinName = args.Length > 1 ? args[1] : "";
            g_CurrentPath = Environment.CurrentDirectory;
            g_swfPath = EditorPath("templateEditor.swf");

            // Default stage of 640 by 480, applied to both grids before the Flash control is
            // created.
            g_width = 640;
            g_height = 480;
            SetStageSize();

            // The control is put into the host and added to the grid before Movie is set; WndProc
            // repeats this same order when it rebuilds the control.
            host = new WindowsFormsHost();
            axShockwaveFlash1 = new AxShockwaveFlash();
            host.Child = axShockwaveFlash1;
            axShockwaveFlash1.ScaleMode = 2;
            FlashGrid.Children.Add(host);
            axShockwaveFlash1.Movie = g_swfPath;
        }

        /// <summary>
        /// 消息触发
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            //---- parameters
            //--- hwnd: handle of the window receiving the message
            //--- msg: the message
            //--- WPARAM: Specifies additional message-specific information. The contents of this parameter depend on the value of the Msg parameter. 
            //--- LPARAM: Specifies additional message-specific information. The contents of this parameter depend on the value of the Msg parameter. 
            switch (msg)
            {
                ///----  get the "GetWndProc" msg from out APP, the fat window is what we want.

                case 10034:
                    {
                        // The window comes to the front on this message even when no exchange file
                        // exists.
                        this.Activate();

                        // ( shareing tyy exchange.xml with fw tyy template.xml )

                        string All_UserData_FWPath = CustomFolder();
                        //the data path of fw_tyy exchang file :
                        string exchange_path = All_UserData_FWPath + "Exchange"; 
                        //the data path of the swf which fw_main load:
                        string swf_ExchangePath = All_UserData_FWPath; 

                        //the data path of fw's tyy...

                        string CD_FWPath = g_CurrentPath + "\\template\\premium\\templateEditor\\template.xml";
                        



                        // share exchange.xml with FW template.xml 
                        // Step 1:
                        FileInfo fi = new FileInfo(exchange_path);
                        // A missing exchange file ends the handling with nothing copied and the
                        // control left as it is.
                        if (fi.Exists)
                        {
                            //Step 2:
                            XmlDocument xd = new XmlDocument();
                            // With no resolver, loading a line fetches no external DTD or entity.
                            xd.XmlResolver = null;
                            // The exchange file is read as UTF-8 one line at a time, and only the
                            // first line that contains target= is used; the break at the end of
                            // the match leaves the read loop.
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(exchange_path, System.Text.Encoding.UTF8))
                            {
                                string s = "";
                                while (s != null)
                                {
                                    s = sr.ReadLine();
                                    if (s != null && s.Contains("target="))
                                    {
                                        // That line must hold one whole XML element by itself,
                                        // because LoadXml parses it as a complete document; its
                                        // first node is that element.
                                        xd.LoadXml(s);
                                        XmlNode xn = xd.FirstChild;
                                        // The value is taken from the element's second attribute
                                        // by position, not by name, so the element needs at least
                                        // two attributes.
                                        string thisTargetAsString = xn.Attributes.Item(1).Value;
                                        // An empty value skips the copy but still rebuilds the
                                        // control below.
                                        if (thisTargetAsString != "")
                                        {
                                            // For example, a value of theme1 copies theme1.swf
                                            // from the custom folder over the editor's
                                            // template.xml and overwrites it; button14_Click
                                            // writes such .swf files into that same custom folder.
                                            thisTargetAsString=thisTargetAsString + ".swf";
                                            swf_ExchangePath = swf_ExchangePath + thisTargetAsString;
                                            File.Copy(swf_ExchangePath, CD_FWPath, true);
                                        }
                                        //file replacement is achieved through copy the file to it, overwrite = true.


                                        // 3. save current c#window width, resize 'grid',, reset 'host'

                                        int width = (int) FlashGrid.Width;
                                        // The grid's size is read before its children are cleared
                                        // and written back afterwards, so the stage keeps its size
                                        // across the rebuild; SetStageSize set it in the
                                        // constructor, so these are real numbers.
                                        int height = (int) FlashGrid.Height;

                                        // The old control is disposed and a fresh one is created,
                                        // so the movie starts again from g_swfPath.
                                        axShockwaveFlash1.Dispose();
                                        axShockwaveFlash1 = new AxShockwaveFlash();
                                        FlashGrid.Children.Clear();

                                        FlashGrid.Height = height; 
                                        FlashGrid.Width = width;

                                        // The shared stage size follows the grid, so the canvas
                                        // dialog opens with this size next time.
                                        g_width = width;
                                        g_height = height;

                                        FlashGrid1.Height = FlashGrid.Height;
                                        FlashGrid1.Width = FlashGrid.Width;

                                        FlashGrid.MinHeight = height;
                                        FlashGrid.MinWidth = width;

                                        FlashGrid1.MinHeight = FlashGrid.Height;
                                        FlashGrid1.MinWidth = FlashGrid.Width;

                                        // The same host takes the new control and is added back to
                                        // the emptied grid, and only then is the movie set, as in
                                        // the constructor.
                                        host.Child = axShockwaveFlash1;

                                        axShockwaveFlash1.ScaleMode = 2;


                                        FlashGrid.Children.Add(host);


                                        axShockwaveFlash1.Movie = g_swfPath;
                                        break;
                                    }
                                }
                            }
                        }
                        // Ends the case once the exchange file has been handled, whether or not it
                        // was found.
                        break;
                    }
            }


            // handled is never set, so WPF still passes every message, this one included, on to
            // the window's normal handling.
            return IntPtr.Zero;
        }



        private void Txt_Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens ListBox5 at a fixed 17 rows, which is 340 pixels, whatever its item count, and
            // marks category 9; Decoration_Click opens the same list sized to its items, with mark
            // 8.
            ListBox5.Height =HeightChange(17);
            _mark = 9;
        }

        /// <summary>
        /// A file of the editor's folder under the host program's folder.
        /// </summary>
        private string EditorPath(string name)
        {
            // The folder path ends in a backslash and the name is appended to it, so "music" gives
            // the music folder inside the editor folder under the working directory.
            return g_CurrentPath + "\\template\\premium\\templateEditor\\" + name;
        }

        /// <summary>
        /// The stage grids take g_width and g_height, as WndProc sets them.
        /// </summary>
        private void SetStageSize()
        {
            // Both the width and the minimum width are set, so layout cannot shrink the grids
            // below the stage size.
            FlashGrid.Width = FlashGrid1.Width = FlashGrid.MinWidth = FlashGrid1.MinWidth = g_width;
            FlashGrid.Height = FlashGrid1.Height = FlashGrid.MinHeight = FlashGrid1.MinHeight = g_height;
        }

        /// <summary>
        /// Sends one call to the movie and returns the text of its answer, null for <null/>.
        /// Nothing is sent before the window has loaded.
        /// </summary>
        private string CallMovie(string name, params string[] arguments)
        {
            // Property handlers fire while the constructor sets start values, before the movie can
            // answer; returning null here drops those calls.
            if (!IsLoaded)
            {
                return null;
            }
            StringBuilder request = new StringBuilder("<invoke name=\"" + name + "\" returntype=\"xml\"><arguments>");
            foreach (string argument in arguments)
            {
                // Each argument is escaped, so typed text such as a<b goes out as a&lt;b and stays
                // inside its string element.
                request.Append("<string>" + SecurityElement.Escape(argument) + "</string>");
            }
            request.Append("</arguments></invoke>");
            XmlDocument answer = new XmlDocument();
            // The answer is parsed as an XML document, and its root element names the returned
            // type.
            answer.LoadXml(axShockwaveFlash1.CallFunction(request.ToString()));
            // A <null/> root gives null; any other root gives its inner text, so
            // <string>abc</string> gives abc and an empty element gives an empty string.
            return answer.DocumentElement.Name == "null" ? null : answer.DocumentElement.InnerText;
        }

        private void SetProperty(string name, string value)
        {
            // Sends the property name and its value as two string arguments of the movie's one
            // setProperty function.
            CallMovie("setProperty", name, value);
        }

        /// <summary>
        /// Shows the texts of Resources.Culture on every control that has one, keyed by its field name.
        /// </summary>
        private void ApplyTexts()
        {
            // Every private instance field is tried; SetText changes only ContentControl,
            // TextBlock and HeaderedItemsControl values for which a resource with that field's
            // name exists, so other fields pass through untouched.
            foreach (FieldInfo field in typeof(Window1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                SetText(field.GetValue(this), field.Name);
            }
            // These two menu items are not fields, so their resource keys are given by their
            // position in the menu.
            SetText(contextMenu.Items[0], "aboutMenu");
            SetText(contextMenu.Items[6], "orderMenu");
            // The window title copies textBlock1, which may just have received its translated
            // text.
            Title = textBlock1.Text;
        }

        private static void SetText(object control, string key)
        {
            // With Culture null, the lookup uses the current UI culture; a missing key gives null
            // and leaves the control's text as it was.
            string text = Properties.Resources.ResourceManager.GetString(key, Properties.Resources.Culture);
            if (text == null)
            {
                return;
            }
            // Content controls such as buttons and check boxes take the text as content; menu
            // items are headered items controls and take it as their header.
            if (control is ContentControl content)
            {
                content.Content = text;
            }
            else if (control is TextBlock block)
            {
                block.Text = text;
            }
            else if (control is HeaderedItemsControl item)
            {
                item.Header = text;
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // The hook needs the window's handle, which exists by the time Loaded fires, so it is
            // added here rather than in the constructor.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
            // Each list is filled from the folder of the given name under the editor folder.
            FillList(ListBox2, "background");
            FillList(ListBox3, "photoarea");
            FillList(ListBox4, "thumbnailbar");
            FillList(ListBox1, "controlbar");
            FillList(TitleListBox, "title");
            FillList(descriptionListBox, "description");
            FillList(ListBox6, "music");
            FillList(ListBox5, "decoration");
        }

        /// <summary>
        /// Lists the files of the editor's folder of that type; a missing folder leaves the list empty.
        /// </summary>
        private void FillList(ListBox list, string type)
        {
            string folder = EditorPath(type);
            // A missing folder is not an error; the matching button then opens an empty list with
            // height 0.
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                // The list shows only the file name, while Tag keeps an image built from the full
                // path and the folder type, which SelectedImage reads back.
                list.Items.Add(new ListBoxItem { Content = Path.GetFileName(file), Tag = new image(file, type) });
            }
        }

        /// <summary>
        /// Collapses the eight resource lists and gives the height of a list of that many rows.
        /// </summary>
        private int HeightChange(int rows)
        {
            // All eight lists close first, so the caller's list is the only one with a height
            // afterwards.
            ListBox2.Height = ListBox3.Height = ListBox4.Height = ListBox1.Height = 0;
            TitleListBox.Height = descriptionListBox.Height = ListBox6.Height = ListBox5.Height = 0;
            // Each row is 20 pixels, so a folder of 6 files gives a list 120 high, and an empty
            // folder gives 0, which leaves the list closed.
            return rows * 20;
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Opens the background list to fit its items and marks category 1; the next six
            // handlers do the same for their own list and mark.
            ListBox2.Height = HeightChange(ListBox2.Items.Count);
            _mark = 1;
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            ListBox3.Height = HeightChange(ListBox3.Items.Count);
            _mark = 2;
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            ListBox4.Height = HeightChange(ListBox4.Items.Count);
            _mark = 3;
        }

        private void button5_Click(object sender, RoutedEventArgs e)
        {
            ListBox1.Height = HeightChange(ListBox1.Items.Count);
            _mark = 4;
        }

        private void Title_Click(object sender, RoutedEventArgs e)
        {
            TitleListBox.Height = HeightChange(TitleListBox.Items.Count);
            _mark = 5;
        }

        private void Description_Click(object sender, RoutedEventArgs e)
        {
            descriptionListBox.Height = HeightChange(descriptionListBox.Items.Count);
            _mark = 6;
        }

        private void button7_Click(object sender, RoutedEventArgs e)
        {
            ListBox6.Height = HeightChange(ListBox6.Items.Count);
            _mark = 7;
        }

        private void Decoration_Click(object sender, RoutedEventArgs e)
        {
            ListBox5.Height = HeightChange(ListBox5.Items.Count);
            _mark = 8;
        }

        /// <summary>
        /// The image kept by the list's selected item, null with nothing selected.
        /// </summary>
        private static image SelectedImage(ListBox list)
        {
            // FillList adds only ListBoxItem entries with an image in Tag; with no selection, the
            // result is null.
            ListBoxItem item = list.SelectedItem as ListBoxItem;
            return item == null ? null : (image)item.Tag;
        }

        private void ListBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing a background applies it at once, while items from other lists are added by
            // double-click through ListBox_MouseDoubleClick.
            image background = SelectedImage(ListBox2);
            if (background != null)
            {
                CallMovie("setBackground", background.Image_Path);
            }
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The sender is cast to the list that raised the event, so this one handler serves any
            // list wired to it.
            image item = SelectedImage((ListBox)sender);
            if (item != null)
            {
                // The type is the folder name the file came from, for example decoration, and it
                // is followed by the file's full path.
                CallMovie("addItem", item.Image_Type, item.Image_Path);
            }
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            // Sent with no arguments, like the two ordering commands below.
            CallMovie("removeItem");
        }

        private void Front_Click(object sender, RoutedEventArgs e)
        {
            CallMovie("bringToFront");
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            CallMovie("sendToBack");
        }

        /// <summary>
        /// Sets the range and start value of a value pair or slider and shows the value in its box.
        /// </summary>
        private static void SetRange(RangeBase range, TextBox box, double minimum, double maximum, double value)
        {
            range.Maximum = maximum;
            range.Minimum = minimum;
            range.Value = value;
            range.SmallChange = 1;
            // The box is written here as well, because a start value equal to the bar's current
            // value, such as 0 for entrance time, raises no ValueChanged.
            box.Text = value.ToString();
            box.Width = 40;
            // Sliders keep their own orientation; only scroll bars are turned horizontal.
            if (range is ScrollBar bar)
            {
                bar.Orientation = Orientation.Horizontal;
            }
        }

        /// <summary>
        /// A value box keeps digits only.
        /// </summary>
        private static void KeepDigits(TextBox box)
        {
            // For example, "1a2" becomes "12", and a pasted "-5" becomes "5" because the minus
            // sign is dropped too.
            string digits = new string(box.Text.Where(c => c >= '0' && c <= '9').ToArray());
            // The box is rewritten only when something was removed, because the rewrite raises
            // TextChanged and calls this method again; that second pass finds nothing to remove
            // and stops.
            if (digits != box.Text)
            {
                box.Text = digits;
                // Puts the caret after the last digit so that typing continues at the end.
                box.CaretIndex = digits.Length;
            }
        }

        /// <summary>
        /// Moves the box's number to its scroll bar, which clamps it; the box then shows the bar's
        /// value, also when it was empty.
        /// </summary>
        private static void MoveToBar(TextBox box, ScrollBar bar)
        {
            // An empty box leaves the bar unchanged and is refilled from it below; for example,
            // clearing the loop count box and pressing Enter brings back the last count.
            if (box.Text != "")
            {
                // The bar clamps the number to its range, so 500 typed into the font size box
                // becomes 72; a changed value raises ValueChanged, and ShowValue then sends it.
                bar.Value = double.Parse(box.Text);
            }
            // Written again because an unchanged value raises no ValueChanged; for example, 0072
            // typed while the bar already holds 72 becomes 72 here.
            box.Text = ((int)bar.Value).ToString();
        }

        /// <summary>
        /// Writes the whole value of a scroll bar or slider to its box and sends it as the property.
        /// </summary>
        private void ShowValue(RangeBase range, TextBox box, string name)
        {
            // The value is cut to a whole number, so a slider at 44.7 shows and sends 44; the box
            // text is what gets sent.
            box.Text = ((int)range.Value).ToString();
            SetProperty(name, box.Text);
        }

        private void New_Text_Click(object sender, RoutedEventArgs e)
        {
            // Adds a new text item that uses the current input; later edits of the input are sent
            // as the text property.
            CallMovie("addText", Text_Input.Text);
        }

        private void Text_Input_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sent on every keystroke, but dropped until the window has loaded.
            SetProperty("text", Text_Input.Text);
        }

        private void textBoxFont_size_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxFont_size);
        }

        private void textBoxFont_size_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Pressing Enter or leaving the box commits the typed value, while other keys only
                // edit the box; the distance, entrance time, duration and loop count boxes follow
                // the same pattern.
                MoveToBar(textBoxFont_size, scrollBarFont_size);
            }
        }

        private void textBoxFont_size_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxFont_size, scrollBarFont_size);
        }

        private void scrollBarFont_size_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(scrollBarFont_size, textBoxFont_size, "fontSize");
        }

        private void radioButtonleft_Checked(object sender, RoutedEventArgs e)
        {
            // One handler serves the four alignment buttons; any sender other than left, center
            // and justify counts as right.
            SetProperty("align", sender == radioButtonleft ? "left" : sender == radioButtoncenter ? "center" : sender == radioButtonjustify ? "justify" : "right");
        }

        private void checkBoxbold_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked send the same property name, chosen by StyleName, with true or
            // false.
            SetProperty(StyleName(sender), "true");
        }

        private void checkBoxbold_Unchecked(object sender, RoutedEventArgs e)
        {
            SetProperty(StyleName(sender), "false");
        }

        private string StyleName(object sender)
        {
            // Any sender other than the bold and italic boxes is taken as underline.
            return sender == checkBoxbold ? "bold" : sender == checkBoxitalic ? "italic" : "underline";
        }

        private void buttonColor_Click(object sender, RoutedEventArgs e)
        {
            // Records which button opened the shared picker, so that a swatch click colours that
            // button; buttonC_Click records buttonC the same way.
            g_ColorButton = buttonColor;
            ColorPick.Visibility = Visibility.Visible;
        }

        private void buttonColor_LostFocus(object sender, RoutedEventArgs e)
        {
            // The picker closes when the button that opened it loses focus, and also after a
            // swatch is picked.
            ColorPick.Visibility = Visibility.Collapsed;
        }

        private void buttonC_Click(object sender, RoutedEventArgs e)
        {
            g_ColorButton = buttonC;
            ColorPick.Visibility = Visibility.Visible;
        }

        private void buttonC_LostFocus(object sender, RoutedEventArgs e)
        {
            ColorPick.Visibility = Visibility.Collapsed;
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering previews the swatch in ColorShowGrid together with its code, for example
            // #FF0000 for a red swatch; leaving the swatch clears both.
            ColorShowGrid.Background = ((Border)sender).Background;
            ColorPtextBox.Text = ColorText(ColorShowGrid.Background);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            ColorShowGrid.Background = null;
            ColorPtextBox.Text = "";
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The swatch colour goes to whichever colour button last opened the picker, and then
            // the picker closes.
            ApplyColor(g_ColorButton, ((Border)sender).Background);
            ColorPick.Visibility = Visibility.Collapsed;
        }

        private void TextColorCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A choice made in the combo box always sets the text colour and never the shadow
            // colour.
            ApplyColor(buttonColor, (Brush)TextColorCB.SelectedItem);
        }

        /// <summary>
        /// Sends the colour as the text colour for buttonColor, the shadow colour for buttonC, and
        /// paints the button with it.
        /// </summary>
        private void ApplyColor(Button button, Brush colour)
        {
            // Any button other than buttonColor is treated as the shadow colour button; the
            // #RRGGBB text is sent, and the button is painted with the brush so the choice stays
            // visible.
            SetProperty(button == buttonColor ? "textColor" : "shadowColor", ColorText(colour));
            button.Background = colour;
        }

        /// <summary>
        /// A colour as #RRGGBB.
        /// </summary>
        private static string ColorText(Brush colour)
        {
            // The cast requires a SolidColorBrush.
            System.Windows.Media.Color value = ((SolidColorBrush)colour).Color;
            // Alpha is dropped, and each channel is printed as two upper-case hex digits, so R
            // 255, G 165, B 0 gives #FFA500.
            return string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }

        private void sliderAngle_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Each shadow slider sends its whole value under its own property, so the angle slider
            // at 90 sends shadowAngle 90.
            ShowValue(sliderAngle, textBoxAngle, "shadowAngle");
        }

        private void sliderAlpha_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(sliderAlpha, textBoxAlpha, "shadowAlpha");
        }

        private void sliderBlur_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(sliderBlur, textBoxBlur, "shadowBlur");
        }

        private void sliderStrength_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(sliderStrength, textBoxStrength, "shadowStrength");
        }

        private void textBoxDistance_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxDistance);
        }

        private void textBoxDistance_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveToBar(textBoxDistance, scrollBarDistance);
            }
        }

        private void textBoxDistance_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxDistance, scrollBarDistance);
        }

        private void scrollBarDistance_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(scrollBarDistance, textBoxDistance, "shadowDistance");
        }

        private void textBoxEntrance_Time_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxEntrance_Time);
        }

        private void textBoxEntrance_Time_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveToBar(textBoxEntrance_Time, scrollBarEntrance_Time);
            }
        }

        private void textBoxEntrance_Time_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxEntrance_Time, scrollBarEntrance_Time);
        }

        private void scrollBarEntrance_Time_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(scrollBarEntrance_Time, textBoxEntrance_Time, "entranceTime");
        }

        private void textBoxEffect_Duration_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxEffect_Duration);
        }

        private void textBoxEffect_Duration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveToBar(textBoxEffect_Duration, scrollBartextBoxEffect_Duration);
            }
        }

        private void textBoxEffect_Duration_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxEffect_Duration, scrollBartextBoxEffect_Duration);
        }

        private void scrollBartextBoxEffect_Duration_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The effect duration bar sends entranceDuration, which goes with entranceEffect from
            // the first effect list.
            ShowValue(scrollBartextBoxEffect_Duration, textBoxEffect_Duration, "entranceDuration");
        }

        private void textBoxDuration_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxDuration);
        }

        private void textBoxDuration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveToBar(textBoxDuration, scrollBarDuration);
            }
        }

        private void textBoxDuration_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxDuration, scrollBarDuration);
        }

        private void scrollBarDuration_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(scrollBarDuration, textBoxDuration, "showDuration");
        }

        private void textBoxExit_Duration_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxExit_Duration);
        }

        private void textBoxExit_Duration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveToBar(textBoxExit_Duration, scrollBarExit_Duration);
            }
        }

        private void textBoxExit_Duration_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxExit_Duration, scrollBarExit_Duration);
        }

        private void scrollBarExit_Duration_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(scrollBarExit_Duration, textBoxExit_Duration, "exitDuration");
        }

        private void textBoxLoop_Time_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeepDigits(textBoxLoop_Time);
        }

        private void textBoxLoop_Time_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                MoveToBar(textBoxLoop_Time, scrollBarLoop_Time);
            }
        }

        private void textBoxLoop_Time_LostFocus(object sender, RoutedEventArgs e)
        {
            MoveToBar(textBoxLoop_Time, scrollBarLoop_Time);
        }

        private void scrollBarLoop_Time_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowValue(scrollBarLoop_Time, textBoxLoop_Time, "loopTimes");
        }

        private void comboBoxEffect_Name_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The item is one of the six strings added in the constructor, and it is sent
            // unchanged.
            SetProperty("entranceEffect", (string)comboBoxEffect_Name.SelectedItem);
        }

        private void comboBoxEffect_Name1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetProperty("exitEffect", (string)comboBoxEffect_Name1.SelectedItem);
        }

        private void checkBoxSpecified_Loop_Times_Checked(object sender, RoutedEventArgs e)
        {
            SetProperty("loop", "true");
            // Checking enables the loop count box and bar; unchecking disables them again, as they
            // were at start.
            textBoxLoop_Time.IsEnabled = scrollBarLoop_Time.IsEnabled = true;
        }

        private void checkBoxSpecified_Loop_Times_Unchecked(object sender, RoutedEventArgs e)
        {
            SetProperty("loop", "false");
            textBoxLoop_Time.IsEnabled = scrollBarLoop_Time.IsEnabled = false;
        }

        private void checkBoxVisibleAfter_Loop_Over_Checked(object sender, RoutedEventArgs e)
        {
            SetProperty("visibleAfterLoop", "true");
        }

        private void checkBoxVisibleAfter_Loop_Over_Unchecked(object sender, RoutedEventArgs e)
        {
            SetProperty("visibleAfterLoop", "false");
        }

        /// <summary>
        /// The folder name of the host program's data, derived from g_FatWinName.
        /// </summary>
        private string FatFolderName()
        {
            // When the name contains the fixed marker, only as many leading characters as the
            // marker has are kept, so a name that starts with the marker and has more text after
            // it is cut back to the marker; any other name, the empty one included, is used whole.
            if (g_FatWinName.Contains("UltraSlideshow"))
            {
                return g_FatWinName.Substring(0, "UltraSlideshow".Length);
            }
            else
            {
                return g_FatWinName;
            }
        }

        /// <summary>
        /// The custom folder of the host program's data under the roaming AppData folder, as
        /// ExportWin builds it from the same folder name.
        /// </summary>
        private string CustomFolder()
        {
            // Built from the roaming AppData folder, a fixed folder, this name and a fixed
            // subpath; the trailing backslash lets callers append a file name directly.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syrofen\\" + FatFolderName() + "\\template\\premium\\template\\custom\\";
        }

        /// <summary>
        /// Opens Window3 with the current size; unless it was cancelled, the stage takes the new size.
        /// </summary>
        private void button10_Click(object sender, RoutedEventArgs e)
        {
            // The dialog starts with the current size in both its boxes and its bars.
            Window3 canvasWin = new Window3();
            canvasWin.Owner = this;
            canvasWin.textBox1.Text = g_width.ToString();
            canvasWin.textBox2.Text = g_height.ToString();
            canvasWin.scrollBar1.Value = g_width;
            canvasWin.scrollBar2.Value = g_height;
            // ShowDialog blocks until the dialog closes, so the values read below are the ones the
            // dialog was left with.
            canvasWin.ShowDialog();
            // A width of 0 counts as cancel; otherwise both values, cut to whole numbers, become
            // the new stage size, and the movie is given the same size.
            if (canvasWin.scrollBar1.Value != 0)
            {
                g_width = (int)canvasWin.scrollBar1.Value;
                g_height = (int)canvasWin.scrollBar2.Value;
                SetStageSize();
                CallMovie("setCanvasSize", g_width.ToString(), g_height.ToString());
            }
        }

        private void button12_Click_1(object sender, RoutedEventArgs e)
        {
            CallMovie("preview");
        }

        private void button11_Click(object sender, RoutedEventArgs e)
        {
            // The movie's template text overwrites template.xml in the editor folder, the same
            // file that WndProc replaces from an exchange.
            File.WriteAllText(EditorPath("template.xml"), CallMovie("getTemplate"));
        }

        /// <summary>
        /// Opens ExportWin; unless it was cancelled, the template and a snapshot of the stage go to
        /// the custom folder under the theme name.
        /// </summary>
        private void button14_Click(object sender, RoutedEventArgs e)
        {
            ExportWin exportWin = new ExportWin();
            exportWin.Owner = this;
            exportWin.ParamBlock.Text = FatFolderName();
            exportWin.ShowDialog();
            // An empty theme name counts as cancel.
            if (exportWin.textBox1.Text != "")
            {
                string theme = CustomFolder() + exportWin.textBox1.Text;
                // The template text is written under a .swf name, which is the kind of file
                // WndProc later copies back over template.xml when the exchange file names this
                // theme.
                File.WriteAllText(theme + ".swf", CallMovie("getTemplate"));
                // The snapshot has the control's own pixel size, and the bitmap is disposed once
                // it is saved.
                using (System.Drawing.Bitmap snapshot = new System.Drawing.Bitmap(axShockwaveFlash1.Width, axShockwaveFlash1.Height))
                {
                    // The whole control is painted into the bitmap from its top-left corner, and
                    // the .bmp takes the theme's name.
                    axShockwaveFlash1.DrawToBitmap(snapshot, new System.Drawing.Rectangle(0, 0, snapshot.Width, snapshot.Height));
                    snapshot.Save(theme + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                }
            }
        }

        private void btnMenu_Initialized(object sender, EventArgs e)
        {
            // The help button's menu opens below the button, and BtnMenu_Click opens it on a
            // normal click.
            helpbt.ContextMenu = contextMenu;
            contextMenu.PlacementTarget = helpbt;
            contextMenu.Placement = PlacementMode.Bottom;
        }

        private void BtnMenu_Click(object sender, RoutedEventArgs e)
        {
            contextMenu.IsOpen = true;
        }

        private void Syrofen_Click(object sender, RoutedEventArgs e)
        {
            // Shows the title followed by the assembly version in four parts, such as 1.0.0.0.
            MessageBox.Show(Title + " " + Assembly.GetExecutingAssembly().GetName().Version, Title);
        }

        private void Auto_Click(object sender, RoutedEventArgs e)
        {
            // A null culture makes resource lookups follow the system's UI culture.
            SetLanguage(AutoMenu, null);
        }

        private void En_Click(object sender, RoutedEventArgs e)
        {
            SetLanguage(EnMenu, new CultureInfo("en"));
        }

        private void CH_Click(object sender, RoutedEventArgs e)
        {
            SetLanguage(CHMenu, new CultureInfo("zh-CN"));
        }

        private void Fr_Click(object sender, RoutedEventArgs e)
        {
            SetLanguage(FrMenu, new CultureInfo("fr"));
        }

        private void Ja_Click(object sender, RoutedEventArgs e)
        {
            SetLanguage(JaMenu, new CultureInfo("ja"));
        }

        /// <summary>
        /// Shows the texts of the language, null for the system's, and checks its menu item alone.
        /// </summary>
        private void SetLanguage(MenuItem language, CultureInfo culture)
        {
            // Setting Culture changes only later lookups, so ApplyTexts runs afterwards to rewrite
            // every text.
            Properties.Resources.Culture = culture;
            foreach (MenuItem item in new MenuItem[] { AutoMenu, EnMenu, CHMenu, FrMenu, JaMenu })
            {
                // Exactly one of the five items ends up checked; for example, Fr_Click leaves only
                // FrMenu checked.
                item.IsChecked = item == language;
            }
            ApplyTexts();
        }

        private void Order_Click(object sender, RoutedEventArgs e)
        {
            // The order page comes from the application settings and is passed to Process.Start.
            Process.Start(Properties.Settings.Default.OrderPage);
        }

        /// <summary>
        /// Nothing may be dropped on the stage.
        /// </summary>
        private void FlashGrid_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // Handling the preview event stops the drag before it reaches the hosted control, and
            // the cursor shows that nothing can be dropped.
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, and it moves the whole window.
            DragMove();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void button9_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private void Norbutton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        private void WindowClose(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WindowChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs on every size change, which includes changes of window state; maximize shows
            // only when the window is not maximized, and restore shows only when it is.
            bool maximized = WindowState == WindowState.Maximized;
            button9.Visibility = maximized ? Visibility.Collapsed : Visibility.Visible;
            WinNorBt.Visibility = maximized ? Visibility.Visible : Visibility.Collapsed;
        }


    }
}
