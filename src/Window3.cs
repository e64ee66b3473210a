/*
 * Lets the user set a width (20 to 720) and a height (15 to 540) through paired text boxes and
 * scroll bars. checkBox1 can lock the two values to 4:3 through keepRatio. Each box's TextChanged
 * handler and its bar's ValueChanged handler are added on GotFocus and removed on LostFocus. Typed
 * text is reduced to digits, capped, and pushed to the bar, and in ratio mode the other dimension
 * is also computed and written.
 */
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
		/// True while checkBox1 is checked; it starts true, matching the ratio-locked mode.
		/// </summary>
		bool keepRatio = true;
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
			// Only one leading zero is removed per pass. Setting Text reruns the attached handler,
			// so 007 becomes 07 and then 7.
			if(textBox1.Text.IndexOf("0")==0)
			{
				textBox1.Text=textBox1.Text.Remove(0,1);//Remove leading zero.
			}
			// Four or more digits exceed the width range, so the text snaps to the 720 maximum.
			if(textBox1.Text.Length>3)
			{
				textBox1.Text="720";
			}
			if(keepRatio & textBox1.Text!=""&&Convert.ToInt32(textBox1.Text)>=20)
			{
				int size=Convert.ToInt32(textBox1.Text);
				scrollBar1.Value=size;
				// Example: a width of 640 gives 480; a width of 999 gives 749, which is clamped to
				// 540.
				size=size*3/4;
				if(size<15)
				{
					size=15;
				}
				else if(size>540)
				{
					size=540;
				}
				textBox2.Text=size.ToString();
				scrollBar2.Value=size;
			}
			else if((!keepRatio)&textBox1.Text!=""&&Convert.ToInt32(textBox1.Text)>=20)
			{
				scrollBar1.Value=Convert.ToInt32(textBox1.Text);
			}
			else if(textBox1.Text=="")
			{
				scrollBar1.Value=20;
			}
		}
		private void checkBox1_Checked(object sender, RoutedEventArgs e)
		{
			keepRatio=true;
			// Height is recomputed from the current width with integer arithmetic, for example 641
			// gives 480. This path skips the 15 to 540 clamp used in the text handler.
			scrollBar2.Value=((int)scrollBar1.Value)*3/4;//Linkage
			textBox2.Text=scrollBar2.Value.ToString();
		}

		private void checkBox1_Unchecked(object sender, RoutedEventArgs e)
		{
			keepRatio=false;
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
				textBox2.Text="540";
			}
			if(keepRatio & textBox2.Text!=""&&Convert.ToInt32(textBox2.Text)>=15)
			{
				int size=Convert.ToInt32(textBox2.Text);
				scrollBar2.Value=size;
				// Example: a height of 100 gives 400/3 = 133 by integer division; a height of 999
				// gives 1332, which is clamped to 720.
				size=size*4/3;
				if(size<20)
				{
					size=20;
				}
				else if(size>720)
				{
					size=720;
				}
				textBox1.Text=size.ToString();
				scrollBar1.Value=size;
			}
			else if(!keepRatio & textBox2.Text!=""&&Convert.ToInt32(textBox2.Text)>=15)
			{
				scrollBar2.Value=Convert.ToInt32(textBox2.Text);
			}
			else if(textBox2.Text=="")
			{
				scrollBar2.Value=15;
			}
		}
		private void textBox1_GotFocus(object sender, RoutedEventArgs e)
		{
			// Each GotFocus adds one subscription that the matching LostFocus removes, so while
			// the user edits width, code that writes the height box and bar does not trigger these
			// width handlers.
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
			// Minimum is lowered first because WPF coerces Value to at least Minimum, so a Value
			// of 0 would otherwise not hold. Closing this way leaves the width at 0, while button1
			// closes with the chosen width kept.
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
			// Uses the same zeroing as button2_Click.
			scrollBar1.Minimum=0;
			scrollBar1.Value=0;
			this.Close();
		}
	}
}
