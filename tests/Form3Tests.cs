/*
 * Tests drive Form3 through its Load, its key text box and its register button, reading private
 * controls by reflection. Each test sets a fixed DEVICE_ID before building the form, so the
 * displayed id and code can be compared with constant values. The register test overwrites reg.txt
 * and restores its earlier contents afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SmartDeviceApplication2;
using Xunit;

public class Form3Tests
{
	const string RegPath = "\\Program Files\\LearnWords\\reg.txt";

	// Creates Form3 as Program.cs does and shows it, so that its Load runs.
	static Form3 Open(string text)
	{
		// Every test uses this same value, which is why the expected id label and code are fixed
		// strings.
		Environment.SetEnvironmentVariable("DEVICE_ID", "00112233445566778899aabbccddeeff");
		Form3 form = new Form3();
		if (text != null)
		{
			form.Text = text;
		}
		form.Show();
		return form;
	}

	static T Get<T>(Form3 form, string name)
	{
		// If no private instance field has this name, GetField returns null and the call throws,
		// failing the test.
		return (T)typeof(Form3).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	[Fact]
	public void LoadShowsThePpcIdFromTheDeviceId()
	{
		Form3 form = Open(null);
		Assert.Equal("Registration", form.Text);
		Assert.Equal(2040, form.code);
		Assert.Equal("6210", Get<Label>(form, "label2").Text);
		form.Close();
	}

	[Fact]
	public void RegisterIsEnabledOnlyAtFiveCharacters()
	{
		Form3 form = Open(null);
		Button register = Get<Button>(form, "button1");
		TextBox key = Get<TextBox>(form, "textBox1");
		key.Text = "1234";
		Assert.False(register.Enabled);
		key.Text = "12345";
		Assert.True(register.Enabled);
		// Six characters disable the button again, so the rule is exactly five characters, not at
		// least five.
		key.Text = "123456";
		Assert.False(register.Enabled);
		form.Close();
	}

	[Fact]
	public void RegisterWritesTheKeyAndCloses()
	{
		string before = File.ReadAllText(RegPath);
		Form3 form = Open(null);
		Get<TextBox>(form, "textBox1").Text = "ABCDE";
		// The thank-you message box is modal: close it once it is open.
		Timer timer = new Timer();
		timer.Interval = 500;
		timer.Tick += delegate
		{
			// The copy is needed because closing a form changes OpenForms while it is being
			// enumerated.
			foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
			{
				if (open != form) open.Close();
			}
		};
		timer.Start();
		try
		{
			Get<Button>(form, "button1").PerformClick();
			timer.Stop();
			Assert.Equal(new[] { "ABCDE", "This is second line" }, File.ReadAllLines(RegPath));
			Assert.True(form.IsDisposed);
		}
		finally
		{
			// This runs even when an assert fails, so the file never keeps the test key.
			File.WriteAllText(RegPath, before);
		}
	}

	[Fact]
	public void AboutHidesTheEntryAndStillComputesTheId()
	{
		// Text is set before Show so that Load already sees the caption.
		Form3 form = Open("About");
		Assert.False(Get<TextBox>(form, "textBox1").Visible);
		Assert.False(Get<Button>(form, "button1").Visible);
		Assert.False(Get<Label>(form, "label6").Visible);
		Assert.True(Get<Label>(form, "label5").Visible);
		Assert.Equal("6210", Get<Label>(form, "label2").Text);
		form.Close();
	}
}
