/*
 * Holds one servo motor's parameter set and loads it from an XML file. Each value is read through
 * GetPara by an XPath under the root MotorSettings element. A missing element keeps the value
 * already held by the settings object passed in, and that same object is filled in and returned.
 * ClosedLoopEquals compares only the fields that matter in closed-loop mode.
 * GetClosedLoopCurrentRatio turns a 0..255 current scale into a rounded percentage.
 */
using System;
using System.Xml;

namespace MyDrive
{
    /// <summary>PLS 類型伺服馬達設定參數</summary>
    public class MotorSettings
    {
        /// <summary>取得或設定自訂馬達型號</summary>
        public string Name { get; set; }

        // Mechanical
        /// <summary>取得或設定馬達法蘭尺寸(mm)</summary>
        public int FrameSize { get; set; }
        /// <summary>取得或設定馬達移動單位的指令分辨率 (1000..50000)</summary>
        public uint CommandResolution { get; set; } = 4000;
        /// <summary>取得或設定 INP 訊號判定的誤差範圍 (0..65535)</summary>
        public uint PositionWindow { get; set; } = 50;
        /// <summary>
        /// A public field rather than a property, defaulting to 0; LoadFile reads it from the
        /// InputLogic element and ClosedLoopEquals includes it in the comparison.
        /// </summary>
        public byte InputLogic = 0;

        #region 封閉迴路控制參數
        /// <summary>取得或設定編碼器分辨率 (pulse/rev)</summary>
        public uint EncoderIncrements { get; set; }
        /// <summary>取得或設定封閉迴路最大馬達電流閥值 (0..255),比例單位</summary>
        public byte ClosedLoopMaximumCurrent { get; set; }
        /// <summary>取得或設定封閉迴路待機時馬達電流閥值 (0..255)</summary>
        public byte ClosedLoopMinimumCurrent { get; set; }
        /// <summary>取得或設定封閉迴路啟動時馬達電流閥值 (0..255)</summary>
        public byte ClosedLoopInitCurrentGain { get; set; }
        /// <summary>取得或設定封閉迴路操作時馬達電流閥值 (0..255)</summary>
        public byte ClosedLoopRunCurrentGain { get; set; }
        /// <summary>取得或設定封閉迴路校正響應率 (0.0..327.68)</summary>
        public uint ClosedLoopPositionGain { get; set; }
        /// <summary>取得或設定封閉迴路轉速 (0.0..50.0),非比例單位</summary>
        public uint ClosedLoopCurrentSpeedUp { get; set; }
        /// <summary>取得或設定封閉迴路刹車速度(0.0..50.0),非比例單位</summary>
        public uint ClosedLoopCurrentSpeedDown { get; set; }
        /// <summary>取得或設定封閉迴路最大的偏差量 (0..65535)</summary>
        public uint MaxDeviation { get; set; }
        /// <summary>取得或設定馬達迴路可忽略不計的最小分辨率 (0..255) nonzero</summary>
        public uint MotorResolution { get; set; }
        #endregion

        #region 開放迴路控制參數
        /// <summary>取得或設定開放迴路最大馬達電流閥值 (1..255)</summary>
        public byte OpenLoopRunCurrent { get; set; }
        /// <summary>取得或設定開放迴路待機時馬達電流閥值 (1..255)</summary>
        public byte OpenLoopStopCurrent { get; set; }
        /// <summary>取得或設定開放迴路啟動時馬達電流閥值 (1..255)</summary>
        public byte OpenLoopCurrentGain { get; set; }
        /// <summary>取得或設定開放迴路馬達靜止時經幾秒後可以關閉 (1..65535)</summary>
        public ushort OpenLoopPowerDownDelay { get; set; }
        #endregion

        #region Method
        /// <summary>回傳馬達自訂型號的名稱</summary>
        public override string ToString()
        {
            // Name may be null when it was never set, so this can return null.
            return Name;
        }

        /// <summary>複製目前的馬達參數設定</summary>
        public MotorSettings Clone()
        {
            // Every member is a value type or a string, so this shallow copy shares no mutable
            // state with the original and can be edited independently.
            return (MotorSettings)MemberwiseClone();
        }

        /// <summary>判斷兩馬達設定值在封閉迴路下，是否相等</summary>
        public bool ClosedLoopEquals(MotorSettings s)
        {
            // Name, FrameSize, MotorResolution and all open-loop values are left out, so two
            // settings that differ only in those still count as equal here; a null argument gives
            // false.
            return s != null &&
                    CommandResolution == s.CommandResolution &&
                    PositionWindow == s.PositionWindow &&
                    InputLogic == s.InputLogic &&
                    EncoderIncrements == s.EncoderIncrements &&
                    ClosedLoopMaximumCurrent == s.ClosedLoopMaximumCurrent &&
                    ClosedLoopMinimumCurrent == s.ClosedLoopMinimumCurrent &&
                    ClosedLoopInitCurrentGain == s.ClosedLoopInitCurrentGain &&
                    ClosedLoopRunCurrentGain == s.ClosedLoopRunCurrentGain &&
                    ClosedLoopPositionGain == s.ClosedLoopPositionGain &&
                    ClosedLoopCurrentSpeedUp == s.ClosedLoopCurrentSpeedUp &&
                    ClosedLoopCurrentSpeedDown == s.ClosedLoopCurrentSpeedDown &&
                    MaxDeviation == s.MaxDeviation;
        }

        /// <summary>讀取 XML 檔案，轉為自訂馬達型號與參數設定</summary>
        public static MotorSettings LoadFile(string filename)
        {
            // Starts from a fresh instance, so a missing element falls back to the initializer
            // values, e.g. CommandResolution 4000 and PositionWindow 50, and numeric properties
            // without an initializer fall back to 0.
            return LoadFile(filename, new MotorSettings());
        }

        /// <summary>讀取 XML 檔案，轉為自訂馬達型號與參數設定</summary>
        /// <param name="defSettings">讀取過程發現讀漏者，將使用其中的預設值取代</param>
        public static MotorSettings LoadFile(string filename, MotorSettings defSettings)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external resources such as DTDs or
            // entities referenced by the file.
            doc.XmlResolver = null;
            // A missing file or malformed XML throws here, before defSettings has been touched.
            doc.Load(filename);
            // Each fallback is the current value of the same property on defSettings, so the
            // passed object is changed in place and is the same object returned.
            defSettings.Name = GetPara(doc, "MotorSettings/Name", defSettings.Name);
            // Values come back as text and are converted to the property's type; text that is not
            // a number, or is out of range for the type (for a byte, 300), makes Convert throw,
            // leaving defSettings with only the earlier properties updated.
            defSettings.FrameSize = Convert.ToInt32(GetPara(doc, "MotorSettings/FrameSize", defSettings.FrameSize));
            defSettings.CommandResolution = Convert.ToUInt32(GetPara(doc, "MotorSettings/CommandResolution", defSettings.CommandResolution));
            defSettings.PositionWindow = Convert.ToUInt32(GetPara(doc, "MotorSettings/PositionWindow", defSettings.PositionWindow));
            defSettings.InputLogic = Convert.ToByte(GetPara(doc, "MotorSettings/InputLogic", defSettings.InputLogic));
            defSettings.EncoderIncrements = Convert.ToUInt32(GetPara(doc, "MotorSettings/EncoderIncrements", defSettings.EncoderIncrements));
            defSettings.ClosedLoopMaximumCurrent = Convert.ToByte(GetPara(doc, "MotorSettings/ClosedLoopMaximumCurrent", defSettings.ClosedLoopMaximumCurrent));
            defSettings.ClosedLoopMinimumCurrent = Convert.ToByte(GetPara(doc, "MotorSettings/ClosedLoopMinimumCurrent", defSettings.ClosedLoopMinimumCurrent));
            defSettings.ClosedLoopInitCurrentGain = Convert.ToByte(GetPara(doc, "MotorSettings/ClosedLoopInitCurrentGain", defSettings.ClosedLoopInitCurrentGain));
            defSettings.ClosedLoopRunCurrentGain = Convert.ToByte(GetPara(doc, "MotorSettings/ClosedLoopRunCurrentGain", defSettings.ClosedLoopRunCurrentGain));
            defSettings.ClosedLoopPositionGain = Convert.ToUInt32(GetPara(doc, "MotorSettings/ClosedLoopPositionGain", defSettings.ClosedLoopPositionGain));
            defSettings.ClosedLoopCurrentSpeedUp = Convert.ToUInt32(GetPara(doc, "MotorSettings/ClosedLoopCurrentSpeedUp", defSettings.ClosedLoopCurrentSpeedUp));
            defSettings.ClosedLoopCurrentSpeedDown = Convert.ToUInt32(GetPara(doc, "MotorSettings/ClosedLoopCurrentSpeedDown", defSettings.ClosedLoopCurrentSpeedDown));
            defSettings.MaxDeviation = Convert.ToUInt32(GetPara(doc, "MotorSettings/MaxDeviation", defSettings.MaxDeviation));
            defSettings.MotorResolution = Convert.ToUInt32(GetPara(doc, "MotorSettings/MotorResolution", defSettings.MotorResolution));
            defSettings.OpenLoopRunCurrent = Convert.ToByte(GetPara(doc, "MotorSettings/OpenLoopRunCurrent", defSettings.OpenLoopRunCurrent));
            defSettings.OpenLoopStopCurrent = Convert.ToByte(GetPara(doc, "MotorSettings/OpenLoopStopCurrent", defSettings.OpenLoopStopCurrent));
            defSettings.OpenLoopCurrentGain = Convert.ToByte(GetPara(doc, "MotorSettings/OpenLoopCurrentGain", defSettings.OpenLoopCurrentGain));
            defSettings.OpenLoopPowerDownDelay = Convert.ToUInt16(GetPara(doc, "MotorSettings/OpenLoopPowerDownDelay", defSettings.OpenLoopPowerDownDelay));
            return defSettings;
        }

        /// <summary>讀取 XmlDocument 中依 XPath 路徑對應的參數值</summary>
        private static string GetPara(XmlDocument doc, string xpath, object def)
        {
            // The path is relative to the document node, so it matches a child element of the root
            // MotorSettings element; only the first match is used.
            var node = doc.SelectSingleNode(xpath);
            // Turning the fallback into text lets every caller convert found and default values
            // through the same Convert call.
            if (node == null) return def.ToString();
            return node.InnerText;
        }

        /// <summary>換算封閉迴路控制下的電流比例</summary>
        public static short GetClosedLoopCurrentRatio(byte currentScale)
        {
            // Multiplies before dividing by a double so the fraction is kept until rounding: 128
            // gives 12800 / 255 = 50.196, which rounds to 50, and 255 gives 100, so results stay
            // within 0..100.
            return (short)Math.Round(currentScale * 100 / 255d);
        }
        #endregion
    }
}
