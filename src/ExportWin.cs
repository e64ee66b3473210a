/*
 * Asks for a custom theme name and checks whether a bitmap with that name already exists in a
 * per-user theme folder under roaming AppData, creating the folder if it is absent. Confirming an
 * existing name sets DialogResult to true and closes the window. Declining keeps the window open
 * for another name. A new name closes the window without setting DialogResult, and cancel clears
 * the text before closing. The window writes no file itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
namespace WpfApplication2
{
	/// <summary>
	/// Holds a path string and a type string as a pair; the parameterless constructor leaves both
	/// null.
	/// </summary>
	internal class image
	{
		private string path;
		private string type;
		public image()
		{
			Image_Path=null;
			Image_Type=null;
		}
		public image(string _path,string _type)
		{
			path=_path;
			type=_type;
		}
		public string Image_Path{get{return path;}set{path=value;}}
		public string Image_Type{get{return type;}set{type=value;}}
	}
	public partial class ExportWin : Window
    {
		public ExportWin()
        {
            InitializeComponent();
			textBox1.Focus();
			textBox1.SelectedText="Custom";//To make cursor start at the first place.
        }

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			if(textBox1.Text!="")
			{
				bool mark=true;
				string path=Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);//Get Current user AppData roaming path
				// With the name Blue, filepath is this folder path followed by Blue.bmp. Because
				// path ends in a backslash, filepath has the same form as the entries GetFiles
				// returns, so an exact string comparison can find a match.
				path=path+"\\Syrofen\\"+ParamBlock.Text+"\\template\\premium\\template\\custom\\";
				string filepath=path+textBox1.Text+".bmp";
				DirectoryInfo folder=new DirectoryInfo(path);
				if(!folder.Exists)//Folder
				{
					folder.Create();
				}
				foreach(string file in Directory.GetFiles(path))//file
				{
					if(file==filepath)
					{
						string mess="The theme name is already exists! Do you want replace it?";
						string title="Warning";
						System.Windows.Forms.DialogResult result=System.Windows.Forms.MessageBox.Show(mess,title,System.Windows.Forms.MessageBoxButtons.YesNo);//Use MessageBox as window.
						if(result== System.Windows.Forms.DialogResult.Yes)
						{
							this.DialogResult=true;
							this.Close();
						}
						else if(result== System.Windows.Forms.DialogResult.No)
						{
							// Declining leaves mark false, so the window stays open with the typed
							// name still in place.
							mark=false;
							break;
						}
					}
				}
				if(mark==true)
				{
					this.Close();
				}
			}
			else
			{
				System.Windows.MessageBox.Show("Please input a theme name!");//Message with a warning.
			}
		}

		private void DragWindow(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}

		private void button2_Click(object sender, RoutedEventArgs e)
		{
			textBox1.Text="";
			this.Close();
		}
    }
}
