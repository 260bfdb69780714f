/*
 * Runs two sets of xUnit tests against objects that are built but never connected or shown.
 * RulesTests drives setters, the XML settings loader, byte decoding, scope buffers and alarm
 * texts, with AssertBoundary proving both that the last accepted value sticks and that a refused
 * value leaves it in place. WindowRulesTests builds forms inside using blocks and reaches their
 * private fields and click handlers by reflection instead of showing them. The settings tests
 * write a throwaway file with WriteTempXml and delete it in a finally block, so a failed assertion
 * still cleans up.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyDrive.Tests
{
    /// <summary>Rules that need no drive: range checks, settings files, byte decoding, scope buffers.</summary>
    public class RulesTests
    {
        /// <summary>Sets lastOk (must stick), then firstBad (must throw and leave lastOk in place).</summary>
        private static void AssertBoundary<T>(Func<T> get, Action<T> set, T lastOk, T firstBad)
        {
            set(lastOk);
            // The first read proves lastOk was stored; the second, after the refused set, proves
            // the exception left that value untouched, which only works because lastOk is set
            // first.
            Assert.Equal(lastOk, get());
            Assert.Throws<ArgumentOutOfRangeException>(() => set(firstBad));
            Assert.Equal(lastOk, get());
        }

        [Fact]
        public void AxisMotionSetters_AcceptTheLastValueInRange_RefuseTheNextAndKeepThePrevious()
        {
            // MNetAxis's constructor does not touch the bus; these setters only write fields.
            Axis axis = new MNetAxis(new MbusCom_M(), 0);
            // Each pair is the last accepted value and the next one refused: 6500000 against
            // 6500001 for both velocities, 0.0 against -0.001 for the two ramp times, and 1
            // against 2 for MoveMode.
            AssertBoundary(() => axis.MaxVel, v => axis.MaxVel = v, 6500000u, 6500001u);
            AssertBoundary(() => axis.StrVel, v => axis.StrVel = v, 6500000u, 6500001u);
            AssertBoundary(() => axis.Tacc, v => axis.Tacc = v, 0.0, -0.001);
            AssertBoundary(() => axis.Tdec, v => axis.Tdec = v, 0.0, -0.001);
            AssertBoundary(() => axis.MoveMode, v => axis.MoveMode = v, (byte)1, (byte)2);
        }

        [Fact]
        public void MNetAxisDriveSetters_RefuseOutOfRangeBeforeAnyBusCall()
        {
            // The bus is not connected: a value that got past the check would fail in the write
            // (ApplicationException, or DllNotFoundException without the native library).
            MNetAxis axis = new MNetAxis(new MbusCom_M(), 0);
            // Where a setter appears twice, the two values sit just below and just above its
            // accepted range, such as 999 and 10001 for the current speeds and 400 and 51201 for
            // encoder resolution and gear ratio.
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.RunCurrentGain = 32);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.InitCurrentGain = 32);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.PositionGain = 0x1000000);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.CurrentUpSpeed = 999);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.CurrentUpSpeed = 10001);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.CurrentDownSpeed = 999);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.CurrentDownSpeed = 10001);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.EncoderResolution = 400);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.EncoderResolution = 51201);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.GearRatio = 400);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.GearRatio = 51201);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.VSense = 2);
            Assert.Throws<ArgumentOutOfRangeException>(() => axis.MaxPositionDeviation = 65536);
        }

        private static string WriteTempXml(string body)
        {
            // A fresh GUID per call keeps files from different tests apart; callers pass only
            // child elements, because the MotorSettings root and XML header are added here.
            string path = Path.Combine(Path.GetTempPath(), "motor-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<MotorSettings>" + body + "</MotorSettings>");
            return path;
        }

        [Fact]
        public void MotorSettingsLoadFile_PresentNodesOverride_MissingNodesKeepTheGivenDefaults()
        {
            // Only Name, CommandResolution and MaxDeviation come from the file; FrameSize,
            // EncoderIncrements and OpenLoopPowerDownDelay must survive from the defaults object,
            // and PositionWindow from neither source.
            string path = WriteTempXml("<Name>Custom</Name><CommandResolution>10000</CommandResolution><MaxDeviation>123</MaxDeviation>");
            try
            {
                MotorSettings defaults = new MotorSettings { Name = "Def", FrameSize = 42, EncoderIncrements = 4000, OpenLoopPowerDownDelay = 500 };
                MotorSettings s = MotorSettings.LoadFile(path, defaults);
                Assert.Equal("Custom", s.Name);
                Assert.Equal(10000u, s.CommandResolution);
                Assert.Equal(123u, s.MaxDeviation);
                Assert.Equal(42, s.FrameSize);
                Assert.Equal(4000u, s.EncoderIncrements);
                Assert.Equal(50u, s.PositionWindow); // class default
                Assert.Equal((ushort)500, s.OpenLoopPowerDownDelay);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void MotorSettingsLoadFile_EmptyElementThrowsFormatException()
        {
            // A present but empty element is not handled like a missing one: loading it must throw
            // FormatException rather than fall back to a default.
            string path = WriteTempXml("<Name>Custom</Name><PositionWindow/>");
            try
            {
                Assert.Throws<FormatException>(() => MotorSettings.LoadFile(path));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ClosedLoopEquals_ComparesClosedLoopFieldsOnly()
        {
            // Besides the closed-loop values, Name, FrameSize, MotorResolution and
            // OpenLoopRunCurrent are set so that changing them later shows they are outside the
            // comparison.
            MotorSettings a = new MotorSettings
            {
                Name = "A", FrameSize = 42, EncoderIncrements = 4000, ClosedLoopMaximumCurrent = 204,
                ClosedLoopMinimumCurrent = 51, ClosedLoopInitCurrentGain = 7, ClosedLoopRunCurrentGain = 10,
                ClosedLoopPositionGain = 65536, ClosedLoopCurrentSpeedUp = 5000, ClosedLoopCurrentSpeedDown = 5000,
                MaxDeviation = 1000, MotorResolution = 3200, OpenLoopRunCurrent = 128,
            };
            Assert.False(a.ClosedLoopEquals(null));
            Assert.True(a.ClosedLoopEquals(a.Clone()));

            // Each action raises exactly one compared field by one; the loop index in the failure
            // message names the field, so #0 is CommandResolution and #11 is MaxDeviation.
            Action<MotorSettings>[] compared =
            {
                s => s.CommandResolution++, s => s.PositionWindow++, s => s.InputLogic++, s => s.EncoderIncrements++,
                s => s.ClosedLoopMaximumCurrent++, s => s.ClosedLoopMinimumCurrent++, s => s.ClosedLoopInitCurrentGain++,
                s => s.ClosedLoopRunCurrentGain++, s => s.ClosedLoopPositionGain++, s => s.ClosedLoopCurrentSpeedUp++,
                s => s.ClosedLoopCurrentSpeedDown++, s => s.MaxDeviation++,
            };
            for (int i = 0; i < compared.Length; i++)
            {
                // A fresh clone each round keeps exactly one field different from a.
                MotorSettings b = a.Clone();
                compared[i](b);
                Assert.False(a.ClosedLoopEquals(b), "compared field #" + i + " was ignored");
            }

            MotorSettings c = a.Clone();
            // These four fields all change together, and equality must still hold.
            c.Name = "B"; c.FrameSize = 60; c.MotorResolution = 1; c.OpenLoopRunCurrent = 1;
            Assert.True(a.ClosedLoopEquals(c));
        }

        /// <summary>
        /// The byte scales to a percent of 255, rounded: 128 gives 128 / 255 * 100 = 50.2, so 50,
        /// and 255 gives exactly 100.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(128, 50)]
        [InlineData(255, 100)]
        public void GetClosedLoopCurrentRatio_MapsByteToRoundedPercent(byte scale, short percent)
        {
            Assert.Equal(percent, MotorSettings.GetClosedLoopCurrentRatio(scale));
        }

        [Fact]
        public void ByteArrayAs_ReadsLittleEndianAtOffset_DefaultWhenShortOrUnsupported()
        {
            // Read little-endian, bytes 0 to 3 give 0x12345678, bytes 1 to 2 give 0x3456, and
            // bytes 4 to 5 give 0x00FF as a short, while byte 4 alone is -1 as an sbyte.
            byte[] b = { 0x78, 0x56, 0x34, 0x12, 0xFF, 0x00 };
            Assert.Equal(0x12345678, b.As<int>());
            Assert.Equal((ushort)0x3456, b.As<ushort>(1));
            Assert.Equal((short)0x00FF, b.As<short>(4));
            Assert.Equal((sbyte)-1, b.As<sbyte>(4));
            Assert.Equal((byte)0xFF, b.As<byte>(4));
            // Byte 4 is 0xFF, so true; byte 5 is zero, so false.
            Assert.True(b.As<bool>(4));
            Assert.False(b.As<bool>(5));
            // An int needs four bytes, but from offset 3 only bytes 3, 4 and 5 remain, so the
            // default 0 comes back.
            Assert.Equal(0, b.As<int>(3));      // only 3 bytes left
            Assert.Equal(0f, b.As<float>(0));   // unsupported type
            Assert.Equal(0L, ((byte[])null).As<long>());
        }

        [Fact]
        public void ScopeChannel_AxisAndRecordTypeBounds()
        {
            CS_ScopeChannel ch = new CS_ScopeChannel();
            // Axis number accepts 1 and refuses 2; record type accepts 5 and refuses 6.
            AssertBoundary(() => ch.prp_u8AxisNo, v => ch.prp_u8AxisNo = v, (byte)1, (byte)2);
            AssertBoundary(() => ch.prp_u8RecordType, v => ch.prp_u8RecordType = v, (byte)5, (byte)6);
        }

        [Fact]
        public void ScopeChannel_RecordsRoundTripAtLastIndex_RefuseIndex1024()
        {
            CS_ScopeChannel ch = new CS_ScopeChannel();
            // Index 1023 is the last slot; 1024 is refused by both the setter and the getter, so a
            // channel holds 1024 records.
            ch.funSetRecordsByIndex(1023, -123456);
            Assert.Equal(-123456, ch.funGetRecordsByIndex(1023));
            Assert.Throws<ArgumentOutOfRangeException>(() => ch.funSetRecordsByIndex(1024, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => ch.funGetRecordsByIndex(1024));
        }

        [Fact]
        public void Cia402ScopeGetRecord_ChecksChannelAndIndex()
        {
            // Unconnected link: every object read fails quietly and gives 0 (reads show no dialog).
            Cia402Axis[] axes = { new Cia402Axis(new MbusCom_K(), 0, true) };
            // The record is seeded straight into m_objScopeChannels[1], and funGetRecord reads it
            // back as channel 1.
            Cia402Scope scope = new Cia402Scope(new MbusCom_K(), axes);
            scope.m_objScopeChannels[1].funSetRecordsByIndex(1023, -7);

            int value = 0;
            Assert.Equal(ENU_SCOPE_STATUS.NO_ERROR, scope.funGetRecord(1, 1023, ref value));
            Assert.Equal(-7, value);
            value = 99;
            // With a single axis, channel 2 is refused.
            Assert.Equal(ENU_SCOPE_STATUS.INCORRECT_CHANNEL_NO, scope.funGetRecord(2, 0, ref value));
            Assert.Equal(ENU_SCOPE_STATUS.INCORRECT_RECORD_INDEX, scope.funGetRecord(1, 1024, ref value));
            // Both failed reads leave the ref argument at 99, so an error status never overwrites
            // the caller's value.
            Assert.Equal(99, value);
        }

        [Fact]
        public void AlarmCodeDescription_UsesDescriptionAttribute_CombinedFlagsThrow()
        {
            // A single member returns the text of its Description attribute.
            Assert.Equal("No Error", MNetAxis.AlarmCode.None.GetDescriptionText());
            Assert.Equal("Driver Alarm(OT) ON", MNetAxis.AlarmCode.DriverOT.GetDescriptionText());
            Assert.Throws<NullReferenceException>(
                () => (MNetAxis.AlarmCode.DriverOT | MNetAxis.AlarmCode.DeviationError).GetDescriptionText());
        }
    }

    /// <summary>Windows that need no drive: they load their resources and page/fill as designed.</summary>
    public class WindowRulesTests
    {
        private static object Field(object o, string name)
        {
            // Private fields declared on a base class are not found this way, so only fields of
            // the object's own type are reachable, unlike the base-type walk in Gui.Get.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static void Click(object form, string handler)
        {
            // The non-public handler runs with the form as sender and EventArgs.Empty, without a
            // real button click.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        [Fact]
        public void MainForm_LoadsImageListAndIcon()
        {
            // Not shown: Shown opens the connection dialog modally.
            using (MainForm form = new MainForm())
            {
                // The designer's image list must hold four images of 40 by 40 pixels.
                ImageList images = (ImageList)Field(form, "imageList1");
                Assert.Equal(4, images.Images.Count);
                Assert.Equal(new Size(40, 40), images.ImageSize);
                Assert.NotNull(form.Icon);
            }
        }

        [Fact]
        public void FormAbout_ShowsFileVersionAndCopyrightYears()
        {
            using (FormAbout form = new FormAbout())
            {
                // The expected text is the file version of the assembly holding MainForm, and the
                // label must end with it.
                string version = FileVersionInfo.GetVersionInfo(typeof(MainForm).Assembly.Location).FileVersion;
                Assert.False(string.IsNullOrEmpty(version));
                Assert.EndsWith("Version " + version, ((Label)Field(form, "labVersion")).Text);
                string copyright = ((Label)Field(form, "labCopyright")).Text;
                // The year range must end at the current year, and the placeholder must have been
                // replaced.
                Assert.Contains("2010-" + DateTime.Now.Year, copyright);
                Assert.DoesNotContain("[year]", copyright);
                Assert.NotNull(((PictureBox)Field(form, "pictureBox1")).Image);
            }
        }

        [Fact]
        public void SettingsDescriptionForm_PagingWrapsBothWays()
        {
            using (SettingsDescriptionForm form = new SettingsDescriptionForm())
            {
                // At least two images are needed, so that wrapping from the first to the last
                // differs from staying on one picture.
                Image[] images = (Image[])Field(form, "images");
                PictureBox box = (PictureBox)Field(form, "pictureBox1");
                Assert.True(images.Length >= 2);
                Assert.Same(images[0], box.Image);

                // Prev on index 0 moves to the last index, and Next from there moves back to 0,
                // with the picture box following the index each time.
                Click(form, "btnPrev_Click");                  // first -> last
                Assert.Equal(images.Length - 1, (int)Field(form, "index"));
                Assert.Same(images[images.Length - 1], box.Image);

                Click(form, "btnNext_Click");                  // last -> first
                Assert.Equal(0, (int)Field(form, "index"));
                Assert.Same(images[0], box.Image);
            }
        }

        [Fact]
        public void Formconnection_ListsAllModelsWithDashes()
        {
            // btnConnect_Click is not called: with nothing chosen it shows a MessageBox.
            using (Formconnection form = new Formconnection())
            {
                // The list must hold exactly these eight models in this order, with dashes in the
                // names.
                ComboBox models = (ComboBox)Field(form, "cmbModel");
                Assert.Equal(
                    new[] { "SVR-K111", "SVR-K112", "SVR-K221", "STP-K111", "STP-K112", "STP-K221", "SVR-M111", "SVR-M112" },
                    models.Items.Cast<object>().Select(o => o.ToString()).ToArray());
            }
        }

        [Fact]
        public void StatuswordCtrl_ErrorBitsAreRedInEveryMode()
        {
            using (SvrK112TcAdsTest.StatuswordCtrl ctrl = new SvrK112TcAdsTest.StatuswordCtrl())
            {
                // The labels are indexed by status bit and then by column, so 0x2000 lights bit 13
                // and 0x0008 lights bit 3.
                Label[,] bits = (Label[,])Field(ctrl, "lblStswBit");
                ctrl.SetMode(6);                               // homing: bit 13 is homing error
                ctrl.Refresh((ushort)0x2000);
                Assert.Equal(Color.Red, bits[13, 0].BackColor);
                ctrl.SetMode(3);                               // unlisted mode: short names
                ctrl.Refresh((ushort)0x0008);
                Assert.Equal(Color.Red, bits[3, 0].BackColor);
                // After the refresh with only bit 3 set, bit 13 is clear again and turns gray.
                Assert.Equal(Color.Gray, bits[13, 0].BackColor);
            }
        }
    }
}
