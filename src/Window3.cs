using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace WpfApplication2
{
	public partial class Window3 : Window
	{
		/// <summary>
		/// Mirrors checkBox1, so it starts true to match IsChecked="True".
		/// </summary>
		bool mark = true;
		public Window3()
		{
			this.InitializeComponent();
		}
		private void scrollBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)//Change width's content.
		{
			textBox1.Text = scrollBar1.Value.ToString();
		}
		private void scrollBar2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)//Change height's content.
		{
			textBox2.Text = scrollBar2.Value.ToString();
		}
		private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
		{
			for(int i=0;i<textBox1.Text.Length;i=i+1)
			{
				if("1234567890".IndexOf(textBox1.Text[i])==-1)//Remove non_digit.
				{
					// Remove(i,1) drops that one character, and setting Text runs this handler again
					// on the shorter text.
					textBox1.Text=textBox1.Text.Remove(i,1);
				}
			}
			if(textBox1.Text.IndexOf("0")==0)
			{
				textBox1.Text=textBox1.Text.Remove(0,1);//Remove leading zero.
			}
			// Four or more digits are replaced by the width maximum of 720.
			if(textBox1.Text.Length>3)
			{
				int a=720;
				textBox1.Text=a.ToString();
			}
			// Values below 20, the width scroll bar minimum, are not pushed to the scroll bars.
			if(mark & textBox1.Text!=""&&textBox1.Text!=""&&Convert.ToInt32(textBox1.Text)>=20)
			{
				string local_s1=textBox1.Text;
				int local_i1=Convert.ToInt32(local_s1);
				scrollBar1.Value=local_i1;
				// Integer 4:3 scaling, e.g. 640 gives 480 and 21 gives 15, then clamped to the
				// height range of 15 to 540.
				local_i1=local_i1*3/4;
				if(local_i1<15)
				{
					local_i1=15;
				}
				else if(local_i1>540)
				{
					local_i1=540;
				}
				textBox2.Text=local_i1.ToString();
				scrollBar2.Value=local_i1;
			}
			else if((!mark)&textBox1.Text!=""&&textBox1.Text!=""&&Convert.ToInt32(textBox1.Text)>=20)
			{
				string local_s1=textBox1.Text;
				int local_i1=Convert.ToInt32(local_s1);
				scrollBar1.Value=local_i1;
			}
			else if(textBox1.Text=="")
			{
				// Empty text puts the scroll bar back at its minimum.
				scrollBar1.Value=20;
			}
		}
		private void checkBox1_Checked(object sender, RoutedEventArgs e)
		{
			mark=true;
			// Re-checking the box recomputes height from width, e.g. 640 gives 480.
			scrollBar2.Value=((int)scrollBar1.Value)*3/4;//Linkage
			textBox2.Text=scrollBar2.Value.ToString();
		}

		private void checkBox1_Unchecked(object sender, RoutedEventArgs e)
		{
			mark=false;
		} 
		private void textBox2_TextChanged(object sender, TextChangedEventArgs e)//Set limited experssion for the value.
		{
			for(int i=0;i<textBox2.Text.Length;i=i+1)
			{
				if("1234567890".IndexOf(textBox2.Text[i])==-1)//Remove non_digit.
				{
					textBox2.Text=textBox2.Text.Remove(i,1);
				}
			}
			if(textBox2.Text.IndexOf("0")==0)
			{
				textBox2.Text=textBox2.Text.Remove(0,1);//Remove leading zero.
			}
			if(textBox2.Text.Length>3)
			{
				int a=540;
				textBox2.Text=a.ToString();
			}
			if(mark & textBox2.Text!=""&&textBox2.Text!=""&&Convert.ToInt32(textBox2.Text)>=15)
			{
				string local_s1=textBox2.Text;
				int local_i1=Convert.ToInt32(local_s1);
				scrollBar2.Value=local_i1;
				// Integer 3:4 scaling, e.g. 480 gives 640 and 16 gives 21, then clamped to the
				// width range of 20 to 720.
				local_i1=local_i1*4/3;
				if(local_i1<20)
				{
					local_i1=20;
				}
				else if(local_i1>720)
				{
					local_i1=720;
				}
				textBox1.Text=local_i1.ToString();
				scrollBar1.Value=local_i1;
			}
			else if(!mark & textBox2.Text!=""&&textBox2.Text!=""&&Convert.ToInt32(textBox2.Text)>=15)
			{
				string local_s2=textBox2.Text;
				int local_i2=Convert.ToInt32(local_s2);
				scrollBar2.Value=local_i2;
			}
			else if(textBox2.Text=="")
			{
				scrollBar2.Value=15;
			}
		}
		/// <summary>
		/// The text box and its scroll bar attach these handlers while focused and detach them on
		/// losing focus, so programmatic updates to the other pair never run its handlers and the
		/// two sides do not feed back into each other.
		/// </summary>
		private void textBox1_GotFocus(object sender, RoutedEventArgs e)
		{
			textBox1.TextChanged+=new System.Windows.Controls.TextChangedEventHandler(this.textBox1_TextChanged);
			scrollBar1.ValueChanged+=new System.Windows.RoutedPropertyChangedEventHandler<double>(this.scrollBar1_ValueChanged);
		}

		private void textBox1_LostFocus(object sender, RoutedEventArgs e)
		{
			textBox1.TextChanged-=new System.Windows.Controls.TextChangedEventHandler(this.textBox1_TextChanged);
			scrollBar1.ValueChanged-=new System.Windows.RoutedPropertyChangedEventHandler<double>(this.scrollBar1_ValueChanged);
		}

		private void textBox2_GotFocus(object sender, RoutedEventArgs e)
		{
			textBox2.TextChanged+=new System.Windows.Controls.TextChangedEventHandler(this.textBox2_TextChanged);
			scrollBar2.ValueChanged+=new System.Windows.RoutedPropertyChangedEventHandler<double>(this.scrollBar2_ValueChanged);
		}

		private void textBox2_LostFocus(object sender, RoutedEventArgs e)
		{
			textBox2.TextChanged-=new System.Windows.Controls.TextChangedEventHandler(this.textBox2_TextChanged);
			scrollBar2.ValueChanged-=new System.Windows.RoutedPropertyChangedEventHandler<double>(this.scrollBar2_ValueChanged);
		}

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		
		private void button2_Click(object sender, RoutedEventArgs e)
		{
			// Minimum must drop first so 0 can be set; OK leaves width at 20 or more, so 0 marks
			// this path.
			scrollBar1.Minimum=0;
			scrollBar1.Value=0;
			this.Close();
		}
		private void WindowDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)//Window Drag
		{
			DragMove();
		}
		private void WindowClose(object sender, RoutedEventArgs e)
		{
			scrollBar1.Minimum=0;
			scrollBar1.Value=0;
			this.Close();
		}
	}
}
