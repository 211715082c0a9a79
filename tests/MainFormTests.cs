/*
 * Drives MainForm through a visible subclass that records message text instead of opening dialogs.
 * The tests cover field validation, opening and saving, auto-complete and keyboard input. Boxes
 * are found by their position among the form's controls. Error display is read from the box's
 * private tooltip fields through reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IPTC_Common;
using IPTC_Preset_Manager;
using IPTC_Preset_Manager.Properties;
using Xunit;

public class MainFormTests
{
    private class TestForm : MainForm
    {
        public List<string> Messages = new List<string>();

        public TestForm()
        {
            // Showing the form and pumping events makes the window handles exist before tests type
            // into boxes or read their tooltips.
            Show();
            Application.DoEvents();
        }

        protected override void ShowMessage(string message, MessageBoxIcon icon)
        {
            Messages.Add(message);
        }

        public CtmTextBox Box(IPTCConst.IPTC_FILE_TAG tag)
        {
            // Relies on the constructor adding boxes in ascending tag order starting at PROFILE,
            // so a tag's integer value equals its position only while PROFILE is 0.
            return Controls.OfType<CtmTextBox>().ElementAt((int)tag);
        }

        public CtmTextBox Type(IPTCConst.IPTC_FILE_TAG tag, string text)
        {
            CtmTextBox box = Box(tag);
            box.Text = text;
            box.Refresh();
            return box;
        }
    }

    private static string ShownMessage(CtmTextBox box)
    {
        Label label = (Label)typeof(CtmTextBox).GetField("ToolTipLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        ToolTip tip = (ToolTip)typeof(CtmTextBox).GetField("ErrToolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        // Returns null when the marker label is hidden or no tooltip exists, so null means no
        // error is on display.
        return label.Visible && tip != null ? tip.GetToolTip(label) : null;
    }

    private static string TempFile(string name)
    {
        // Each call creates a new random directory so the exact file name, and with it the chosen
        // format, is kept.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name);
    }

    [Fact]
    public void InvalidInputIsMarked()
    {
        using (TestForm form = new TestForm())
        {
            // Category accepts only ASCII, the city gets one byte over the default maximum, and an
            // empty profile is below its minimum; each shows its own resource message.
            CtmTextBox category = form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, "Ü");
            Assert.True(category.isError);
            Assert.Equal(Resources.OnlyASCII, ShownMessage(category));
            CtmTextBox city = form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, new string('x', IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT + 1));
            Assert.Equal(Resources.CharacterLimit, ShownMessage(city));
            CtmTextBox profile = form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE, "");
            Assert.Equal(Resources.RequiredField, ShownMessage(profile));

            // A valid value hides the marker again.
            form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, "Lyon");
            Assert.Null(ShownMessage(city));
        }
    }

    [Fact]
    public void OpenShowsReadErrors()
    {
        string path = TempFile("read.NMS");
        // Each line has four comma-separated parts: a number, a namespace, a field name and the
        // value. The 300-character city fails only its own field.
        File.WriteAllText(path, "0,bellerio,profile,Preset1\n202,photoshop,Category,ABC\n203,photoshop,City," + new string('x', 300) + "\n");
        using (TestForm form = new TestForm())
        {
            form.OpenFile(path);
            CtmTextBox city = form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY);
            city.Refresh();
            Assert.Equal(Resources.ReadErrToolTip2, ShownMessage(city));
            // The failed field falls back to the default text while the other fields keep the
            // values read.
            Assert.Equal("", city.Text);
            Assert.Equal("Preset1", form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE).Text);
            Assert.Equal("ABC", form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY).Text);
        }
    }

    [Fact]
    public void SaveRefusesWhileInError()
    {
        string path = TempFile("refused.NMS");
        using (TestForm form = new TestForm())
        {
            // ABCD is too long for a category, as the reader test also reports, so the box is in
            // error before saving.
            form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, "ABCD");
            form.SaveFile(path);
            // Exactly one message and no file: the refusal happens before any writer is created.
            Assert.Equal(new[] { Resources.SaveInputError }, form.Messages);
            Assert.False(File.Exists(path));
        }
    }

    [Theory]
    [InlineData("preset.NMS")]
    [InlineData("preset.xmp")]
    public void SavedPresetOpensAgain(string name)
    {
        string path = TempFile(name);
        using (TestForm form = new TestForm())
        {
            // A comma, a non-ASCII letter and a CRLF line break must survive a save and a reopen
            // in both formats; the second form carries no state from the first.
            form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, "Lyon, Rhône");
            form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION, "first\r\nsecond");
            form.SaveFile(path);
            Assert.Empty(form.Messages);
        }
        using (TestForm form = new TestForm())
        {
            form.OpenFile(path);
            Assert.Empty(form.Messages);
            Assert.Equal("Lyon, Rhône", form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Text);
            Assert.Equal("first\r\nsecond", form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION).Text);
        }
    }

    [Fact]
    public void LeftValueIsOffered()
    {
        using (TestForm form = new TestForm())
        {
            form.Activate();
            CtmTextBox city = form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY);
            city.SelectAll();
            form.Type(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, "Osaka");
            // Selecting another box and pumping events is expected to add the text left in city to
            // its acsCol suggestion list.
            form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE).SelectAll();
            Application.DoEvents();
            Assert.Contains("Osaka", city.acsCol.Cast<string>());
        }
    }

    [Fact]
    public void EnterInCaptionAddsOneLineBreak()
    {
        using (TestForm form = new TestForm())
        {
            CtmTextBox caption = form.Box(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION);
            string typed = null;
            Process xdotool = null;
            int ticks = 0;
            // This timer ticks on the form's own message loop every 100 ms. The first tick selects
            // the caption text and starts xdotool to type one, Return, two. Later ticks end the
            // run once xdotool has exited and the text ends in two, or after 50 ticks, about five
            // seconds.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (xdotool == null)
                {
                    caption.SelectAll();
                    xdotool = Process.Start("xdotool", "windowfocus --sync " + form.Handle + " key o n e Return t w o");
                }
                else if ((xdotool.HasExited && caption.Text.EndsWith("two")) || ++ticks > 50)
                {
                    timer.Stop();
                    typed = caption.Text;
                    form.Close();
                }
            };
            timer.Start();
            // Key presses reach PreviewKeyDown only inside Application.Run, not through DoEvents.
            Application.Run(form);
            // One Return must replace the earlier selection and add exactly one
            // Environment.NewLine.
            Assert.Equal("one" + Environment.NewLine + "two", typed);
        }
    }
}
