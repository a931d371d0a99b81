/*
 * Shows a registration window, or an about window when the caller sets Text to "About" before it
 * loads, for a Windows CE device. Load fills a buffer through KernelIoControl and formats part of
 * it as a dashed hex string. It sums that string's first 36 characters into the public code field
 * and shows (sum+30)*3 as the device number. TextChanged enables the button only for a
 * five-character key, and Click saves that key to reg.txt.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

public class Win32API
{
    /// <summary>
    /// Declares the Coredll export; the call writes its result into the byte array passed as buf.
    /// </summary>
    [DllImport("Coredll", EntryPoint="KernelIoControl")]
    public static extern uint KernelIoControl( uint dwIoControlCode, IntPtr lpInBuf, uint nInBufSize, byte[] buf, uint nOutBufSize ,[In, Out] uint  lpBytesReturned);

}



namespace SmartDeviceApplication2
{
	/// <summary>
	/// Summary description for Form3.
	/// </summary>
	public class Form3 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		public int code;
		public Form3()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(96, 8);
			this.textBox1.Size = new System.Drawing.Size(80, 22);
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(textBox1_TextChanged);
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(48, 120);
			this.button1.Size = new System.Drawing.Size(112, 24);
			this.button1.Text = "Register!";
			this.button1.Click += new System.EventHandler(button1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.Text = "Reg key";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(96, 32);
			this.label2.Size = new System.Drawing.Size(104, 24);
			this.label2.Text = "label2";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 32);
			this.label3.Size = new System.Drawing.Size(48, 24);
			this.label3.Text = "PPC ID";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Sylfaen", 8.25F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(8, 144);
			this.label4.Size = new System.Drawing.Size(208, 16);
			this.label4.Text = "Contact developer: support@wordtutor.example";
			// 
			// label5
			// 
			this.label5.Size = new System.Drawing.Size(192, 72);
			this.label5.Text = "WordTutor  2.0                         by Sam Sample                   e-mail support@wordtutor.example";
			this.label5.Visible = false;
			this.label5.ParentChanged += new System.EventHandler(this.label5_ParentChanged);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Sylfaen", 8.25F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(0, 56);
			this.label6.Size = new System.Drawing.Size(208, 56);
			this.label6.Text = "If you have purchased this program please send the number displayed above to supp" +
				"ort@wordtutor.example so that we can issue a Registration key for you to unlock";
			// 
			// Form3
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.ClientSize = new System.Drawing.Size(214, 156);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Location = new System.Drawing.Point(1, 1);
			this.Menu = this.mainMenu1;
			this.Text = "Registration";
			this.Load += new System.EventHandler(this.Form3_Load);

		}
		#endregion

		private void Form3_Load(object sender, System.EventArgs e)

		{
			// Text is only compared here, so the about layout depends on the caller setting it
			// before Load runs.
			if (this.Text=="About")
			{
              this.textBox1.Hide();
				this.label5.Visible=true;
				this.button1.Visible=false;
				this.label6.Hide();
			}

		
					uint nOutBufSize = 256 ;
					uint bytesReturned = 0;
					byte[] buffer = new byte[256];
					buffer[0] = 0;
					buffer[1] = 1;
	
					try
					{
						Win32API.KernelIoControl(16842836,IntPtr.Zero,0,buffer,nOutBufSize,bytesReturned);
					}
					catch (Exception ex)
					{ 
						// After an error is shown, execution goes on with whatever the buffer
						// holds.
						MessageBox.Show(ex.ToString()); 
					}

					// presetIdOffset is the byte offset in buffer of the dashed groups; pos and
					// size give the range appended as hex.
					int presetIdOffset = BitConverter.ToInt32( buffer, 4 );
					int pos = BitConverter.ToInt32( buffer, 12 );
					int size = BitConverter.ToInt32( buffer, 16 );
	
					StringBuilder theguid = new StringBuilder();
	
					// The four dashed groups take 8+1+4+1+4+1+4+1 = 24 characters, so the hex
					// pairs appended below supply the rest of the 36 characters summed later.
					theguid.Append(
						string.Format("{0:X8}" + "-" + "{1:X4}" + "-" +
						"{2:X4}" + "-" + "{3:X4}" + "-",
						BitConverter.ToInt32( buffer, presetIdOffset + 0 ),
						BitConverter.ToInt16( buffer, presetIdOffset + 4 ),
						BitConverter.ToInt16( buffer, presetIdOffset + 6 ),
						BitConverter.ToInt16( buffer, presetIdOffset + 8 ) ) );
					for ( int i = pos; i < pos + size; i++ )		
					{
						theguid.Append(string.Format("{0:X2}", buffer[i]));
					}

					// Adds the char codes of the first 36 characters of theguid.
					int xx=0;
					for(int i=0;i<36;i++)
					{
						xx=xx+theguid[i];
	
					}	

					StreamReader r = new StreamReader("\\Program Files\\LearnWords\\reg.txt");

			
			
					// code keeps the raw sum; label2 shows the transformed value, e.g. a sum of
					// 1000 displays (1000+30)*3 = 3090.
					code=xx;
	
			
					xx=(xx+30)*3;
					label2.Text=xx.ToString();
			

					r.ReadLine();
					r.Close();

	
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Deleting first means the new file holds only the typed key and the fixed second
			// line.
			File.Delete("\\Program Files\\LearnWords\\reg.txt");
			StreamWriter sw = File.CreateText("\\Program Files\\LearnWords\\reg.txt");
			sw.WriteLine(textBox1.Text);
			sw.WriteLine("This is second line");
			
			sw.Close();

			MessageBox.Show("Thank you!Please restart the program for changes to take an effect");
			this.Close();
		}

		private void label5_ParentChanged(object sender, System.EventArgs e)
		{
		
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox1.Text.Length==5)
			{
				button1.Enabled=true;
			}
			if(textBox1.Text.Length!=5)
			{
				button1.Enabled=false;
			}
		}





	}






}
