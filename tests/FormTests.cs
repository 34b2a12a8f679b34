/*
 * Drives frm_Main with xUnit, calling its private timer handler through reflection so that each
 * tick happens on demand. Tests that need the game start the executable in the stubs folder on a
 * fresh copy of sample.mem, then change that copy on disk and expect the form to follow through
 * mod_LFS. The other tests cover a missing Settings.ini, key filtering in the number fields, the
 * turbo label and the preset file round trip.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LFS_Tune.Tests
{
    // One class, so that the tests that share Settings.ini, the game's stand-in and mod_LFS run one at a time.
    public class FormTests
    {
        /// <summary>
        /// Climbs four folders above the test binaries' folder to reach stubs.
        /// </summary>
        private static readonly string strStubs = Path.Combine(Application.StartupPath, "..", "..", "..", "..", "stubs");
        /// <summary>
        /// The image copy sits in the output folder, so PokeImage and the final byte comparison use
        /// the same file the started process was given.
        /// </summary>
        private static readonly string strImage = Path.Combine(Application.StartupPath, "test.mem");

        private static frm_Main ShowForm()
        {
            frm_Main form = new frm_Main();
            form.Show();
            return form;
        }

        private static void Tick(frm_Main form)
        {
            // The handler is invoked directly with a null sender, so the timer need not run and
            // each call is exactly one tick.
            typeof(frm_Main).GetMethod("timer_LFS_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        // Starts the game's stand-in on a fresh copy of the sample memory image.
        private static Process StartGame()
        {
            // Overwriting means each test starts from the unmodified sample, even after an earlier
            // test poked the copy.
            File.Copy(Path.Combine(strStubs, "sample.mem"), strImage, true);
            // RedirectStandardOutput requires UseShellExecute to be false; waiting for "ready"
            // makes sure the process is up before the form's first tick.
            Process game = Process.Start(new ProcessStartInfo(Path.Combine(strStubs, "LFS"), strImage + " 0x700000") { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Equal("ready", game.StandardOutput.ReadLine());
            return game;
        }

        private static void StopGame(Process game)
        {
            // The HasExited check lets the finally block call this again after a test has already
            // stopped the process.
            if (!game.HasExited)
            {
                game.Kill();
                game.WaitForExit();
            }
        }

        private static void PokeImage(int intOffset, byte[] bytValue)
        {
            // FileMode.Open writes in place without truncating, so only the given bytes change.
            using (FileStream stream = new FileStream(strImage, FileMode.Open))
            {
                stream.Position = intOffset;
                stream.Write(bytValue, 0, bytValue.Length);
            }
        }

        [Fact]
        public void MissingSettingsShowsErrorAndStopsTimer()
        {
            string strSettings = Path.Combine(Application.StartupPath, "Settings.ini");
            // Settings.ini is moved aside rather than deleted, and the finally block restores it
            // even when an assertion fails, so later tests still find it.
            File.Move(strSettings, strSettings + ".away");
            try
            {
                using (frm_Main form = ShowForm())
                {
                    // The error is expected right after Show, with no tick, and the timer is
                    // expected to be stopped.
                    Assert.StartsWith("Settings.ini was not found", form.lbl_Error.Text);
                    Assert.True(form.frame_Error.Visible);
                    Assert.False(form.timer_LFS.Enabled);
                }
            }
            finally
            {
                File.Move(strSettings + ".away", strSettings);
            }
        }

        [Fact]
        public void NumberFieldsTakeOnlyDigitsPointCommaAndBackspace()
        {
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            using (frm_Main form = ShowForm())
            {
                foreach (TextBox field in new[] { form.txt_Engine, form.txt_HorsePower, form.txt_Torque, form.txt_Powerband })
                {
                    // '7', '.', ',' and backspace must pass with Handled false, while '-', 'a' and
                    // space must be rejected; for example, '-' is found in "-a ", so Handled must
                    // be true.
                    foreach (char chrKey in "7.,\b-a ")
                    {
                        KeyPressEventArgs args = new KeyPressEventArgs(chrKey);
                        onKeyPress.Invoke(field, new object[] { args });
                        Assert.Equal("-a ".IndexOf(chrKey) >= 0, args.Handled);
                    }
                }
            }
        }

        [Fact]
        public void TurboBoxSaysOnOrOff()
        {
            using (frm_Main form = ShowForm())
            {
                form.check_Turbo.Checked = true;
                Assert.Equal("Turbo (On)", form.check_Turbo.Text);
                form.check_Turbo.Checked = false;
                Assert.Equal("Turbo (Off)", form.check_Turbo.Text);
            }
        }

        [Fact]
        public void PresetComesBackFieldForField()
        {
            mod_LFS.TCarPreset carPreset = new mod_LFS.TCarPreset { EngineSize = 2.5f, HorsePower = 310.5f, Torque = 0f, Powerband = 7200f, Engine = 2, Cylinder = 7, DriveTrain = 1, Turbo = 1, strComment = "dry, hot" };
            string strFile = Path.GetTempFileName();
            mod_LFS.SaveCarPreset(strFile, carPreset);
            // Assert.Equal compares the structs field by field, strComment included.
            Assert.Equal(carPreset, mod_LFS.LoadCarPreset(strFile));
            File.Delete(strFile);
        }

        [Fact]
        public void TickFollowsTheGame()
        {
            Process game = StartGame();
            try
            {
                using (frm_Main form = ShowForm())
                {
                    // The first tick should show the car title, 247 horsepower, 4 cylinders and
                    // turbo on, with Apply disabled because nothing has been edited.
                    Tick(form);
                    Assert.Equal("Settings - XR GT Turbo", form.frame_Main.Text);
                    Assert.True(form.frame_Main.Visible);
                    Assert.Equal("247", form.txt_HorsePower.Text);
                    Assert.Equal("4", form.cmb_Cylinder.Text);
                    Assert.True(form.check_Turbo.Checked);
                    Assert.False(form.cmd_Apply.Enabled);

                    // Writes the car code "RB4" at offset 0 and zeroes the float at 0x18; the
                    // torque field should then read "Unkown" and be disabled.
                    PokeImage(0, new byte[] { (byte)'R', (byte)'B', (byte)'4' });
                    PokeImage(0x18, BitConverter.GetBytes(0f));
                    Tick(form);
                    Assert.Equal("Settings - RB4 GT", form.frame_Main.Text);
                    Assert.Equal("Unkown", form.txt_Torque.Text);
                    Assert.False(form.txt_Torque.Enabled);

                    // An unknown code is expected to appear in the error label.
                    PokeImage(0, new byte[] { (byte)'Z', (byte)'Z', (byte)'Z' });
                    Tick(form);
                    Assert.Contains("ZZZ", form.lbl_Error.Text);
                    Assert.True(form.frame_Error.Visible);

                    // After the process ends, a tick must report that it is not running and reset
                    // the shared handle to zero.
                    StopGame(game);
                    Tick(form);
                    Assert.Contains("not running", form.lbl_Error.Text);
                    Assert.Equal(IntPtr.Zero, mod_LFS.lngProcessHandle);
                }
            }
            finally
            {
                StopGame(game);
            }
        }

        [Fact]
        public void ApplyWritesEditedValuesIntoTheGame()
        {
            Process game = StartGame();
            try
            {
                // Torque is zeroed before the form opens, so the first tick already reads zero.
                PokeImage(0x18, BitConverter.GetBytes(0f));
                using (frm_Main form = ShowForm())
                {
                    Tick(form);
                    form.txt_HorsePower.Text = "300";
                    form.cmb_DriveTrain.SelectedIndex = 2;
                    Assert.True(form.cmd_Apply.Enabled);
                    // A tick between editing and clicking must keep the edits, since the image is
                    // compared after the click.
                    Tick(form);
                    form.cmd_Apply.PerformClick();
                    Assert.False(form.cmd_Apply.Enabled);

                    // Only horsepower at 0x14, the zero at 0x18 and the drive train byte at 0x22
                    // may differ from the sample, so Apply must write every other field back
                    // unchanged.
                    byte[] bytSample = File.ReadAllBytes(Path.Combine(strStubs, "sample.mem"));
                    Array.Copy(BitConverter.GetBytes(300f), 0, bytSample, 0x14, 4);
                    Array.Copy(BitConverter.GetBytes(0f), 0, bytSample, 0x18, 4);
                    bytSample[0x22] = 2;
                    Assert.Equal(bytSample, File.ReadAllBytes(strImage));

                    // Closing the form is expected to release the handle.
                    form.Close();
                    Assert.Equal(IntPtr.Zero, mod_LFS.lngProcessHandle);
                }
            }
            finally
            {
                StopGame(game);
            }
        }
    }
}
