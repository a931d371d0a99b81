using System.Windows.Forms;

namespace SmartDeviceApplication2
{
	/// <summary>
	/// Starts the Registration dialog, or with the argument "about" the About dialog.
	/// </summary>
	public class Program
	{
		static void Main(string[] args)
		{
			Form3 form = new Form3();
			if (args.Length > 0 && args[0] == "about")
			{
				form.Text = "About";
			}
			Application.Run(form);
		}
	}
}
