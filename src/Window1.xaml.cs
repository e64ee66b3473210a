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
using System.Windows.Interop;
using System.Windows.Input;

namespace WpfApplication2
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>

    public partial class Window1 : Window
    {
        private string g_FatWinName;
        private string g_CurrentPath;
        private string g_swfPath;
        private int g_width;
        private int g_height;
        private WindowsFormsHost host;
        private AxShockwaveFlash axShockwaveFlash1;

        public Window1()
        {
            InitializeLayout();
            PlaceLayout();
            ApplyTexts();

            string[] args = Environment.GetCommandLineArgs();
            g_FatWinName = args.Length > 1 ? args[1] : "";
            g_CurrentPath = Environment.CurrentDirectory;
            g_swfPath = EditorPath("templateEditor.swf");

            g_width = 640;
            g_height = 480;
            SetStageSize();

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
                        this.Activate();

                        // ( shareing tyy exchange.xml with fw tyy template.xml )

                        string All_UserData_FWPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        // Only the first "UltraSlideshow".Length (14) characters of g_FatWinName
                        // go into the folder name, so any suffix on the window name is dropped
                        // from the path.
                        if (g_FatWinName.Contains("UltraSlideshow"))
                        {
                            All_UserData_FWPath = All_UserData_FWPath.Insert(All_UserData_FWPath.Length, "\\Syrofen\\" + g_FatWinName.Substring(0, "UltraSlideshow".Length) + "\\template\\premium\\template\\custom\\");
                        }
                        else
                        {
                            All_UserData_FWPath = All_UserData_FWPath.Insert(All_UserData_FWPath.Length, "\\Syrofen\\" + g_FatWinName + "\\template\\premium\\template\\custom\\");
                        }
                        //the data path of fw_tyy exchang file :
                        string exchange_path = All_UserData_FWPath.Insert(All_UserData_FWPath.Length, "Exchange"); 
                        //the data path of the swf which fw_main load:
                        string swf_ExchangePath = All_UserData_FWPath; 

                        //the data path of fw's tyy...

                        string CD_FWPath = g_CurrentPath.Insert(g_CurrentPath.Length, "\\template\\premium\\templateEditor\\template.xml");
                        



                        // share exchange.xml with FW template.xml 
                        // Step 1:
                        FileInfo fi = new FileInfo(exchange_path);
                        // Without the exchange file, no template is copied and the player is not
                        // reloaded.
                        if (fi.Exists)
                        {
                            //Step 2:
                            XmlDocument xd = new XmlDocument();
                            xd.XmlResolver = null;
                            System.IO.StreamReader sr = new System.IO.StreamReader(exchange_path, System.Text.Encoding.UTF8);
                            string s = "";
                            while (s != null)
                            {
                                s = sr.ReadLine();
                                // Only a line containing "target=" is parsed, and each such line
                                // must be a whole XML element by itself, because LoadXml reads
                                // just that one line.
                                if (s != null && s.Contains("target="))
                                {
                                    xd.LoadXml(s);
                                    XmlNode xn = xd.FirstChild;
                                    // Takes the second attribute of the first node. For a value of
                                    // "abc", the source becomes the custom folder plus "abc.swf".
                                    string thisTargetAsString = xn.Attributes.Item(1).Value;
                                    // An empty target skips the copy, but the player is still
                                    // rebuilt below.
                                    if (thisTargetAsString != "")
                                    {
                                        thisTargetAsString=thisTargetAsString.Insert(thisTargetAsString.Length, ".swf");
                                        swf_ExchangePath = swf_ExchangePath.Insert(swf_ExchangePath.Length, thisTargetAsString);
                                        // With overwrite true, an existing file at CD_FWPath is
                                        // replaced, not kept.
                                        File.Copy(swf_ExchangePath, CD_FWPath, true);
                                    }
                                    //file replacement is achieved through copy the file to it, overwrite = true.


                                    // 3. save current c#window width, resize 'grid',, reset 'host'

                                    int A = (int) FlashGrid.Width;
                                    int B = (int) FlashGrid.Height;

                                    axShockwaveFlash1.Dispose();
                                    axShockwaveFlash1 = new AxShockwaveFlash();
                                    FlashGrid.Children.Clear();

                                    // Re-applying the size and minimum size keeps the grids from
                                    // collapsing while the player is replaced.
                                    FlashGrid.Height = B; 
                                    FlashGrid.Width = A;

                                    g_width = A;
                                    g_height = B;

                                    FlashGrid1.Height = FlashGrid.Height;
                                    FlashGrid1.Width = FlashGrid.Width;

                                    FlashGrid.MinHeight = B;
                                    FlashGrid.MinWidth = A;

                                    FlashGrid1.MinHeight = FlashGrid.Height;
                                    FlashGrid1.MinWidth = FlashGrid.Width;

                                    host.Child = axShockwaveFlash1;

                                    axShockwaveFlash1.ScaleMode = 2;


                                    FlashGrid.Children.Add(host);


                                    axShockwaveFlash1.Movie += g_swfPath;
                                    // Leaves the read loop, so only the first "target=" line is
                                    // ever used.
                                    break;
                                }
                            }
                            sr.Close();
                        }
                        break;
                    }
            }


            // handled is never set, so the message still passes to later handlers.
            return System.IntPtr.Zero;
        }



        private void Txt_Button_Click(object sender, RoutedEventArgs e)
        {
            ListBox5.Height =HeightChange(17);
            _mark = 9;
        }

        /// <summary>
        /// A file of the editor's folder under the host program's folder.
        /// </summary>
        private string EditorPath(string name)
        {
            return g_CurrentPath + "\\template\\premium\\templateEditor\\" + name;
        }

        /// <summary>
        /// The stage grids take g_width and g_height, as WndProc sets them.
        /// </summary>
        private void SetStageSize()
        {
            FlashGrid.Width = FlashGrid1.Width = FlashGrid.MinWidth = FlashGrid1.MinWidth = g_width;
            FlashGrid.Height = FlashGrid1.Height = FlashGrid.MinHeight = FlashGrid1.MinHeight = g_height;
        }

        /// <summary>
        /// Sends one call to the movie and returns the text of its answer, null for <null/>.
        /// Nothing is sent before the window has loaded.
        /// </summary>
        private string CallMovie(string name, params string[] arguments)
        {
            if (!IsLoaded)
            {
                return null;
            }
            StringBuilder request = new StringBuilder("<invoke name=\"" + name + "\" returntype=\"xml\"><arguments>");
            foreach (string argument in arguments)
            {
                request.Append("<string>" + SecurityElement.Escape(argument) + "</string>");
            }
            request.Append("</arguments></invoke>");
            XmlDocument answer = new XmlDocument();
            answer.LoadXml(axShockwaveFlash1.CallFunction(request.ToString()));
            return answer.DocumentElement.Name == "null" ? null : answer.DocumentElement.InnerText;
        }

        private void SetProperty(string name, string value)
        {
            CallMovie("setProperty", name, value);
        }

        /// <summary>
        /// Shows the texts of Resources.Culture on every control that has one, keyed by its field name.
        /// </summary>
        private void ApplyTexts()
        {
            foreach (FieldInfo field in typeof(Window1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                SetText(field.GetValue(this), field.Name);
            }
            SetText(contextMenu.Items[0], "aboutMenu");
            SetText(contextMenu.Items[6], "orderMenu");
            Title = textBlock1.Text;
        }

        private static void SetText(object control, string key)
        {
            string text = Properties.Resources.ResourceManager.GetString(key, Properties.Resources.Culture);
            if (text == null)
            {
                return;
            }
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
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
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
            bool maximized = WindowState == WindowState.Maximized;
            button9.Visibility = maximized ? Visibility.Collapsed : Visibility.Visible;
            WinNorBt.Visibility = maximized ? Visibility.Visible : Visibility.Collapsed;
        }


    }
}
