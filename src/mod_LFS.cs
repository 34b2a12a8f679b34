/*
 * Reads and writes a car's engine values directly in another process's memory, and saves them to
 * or loads them from binary preset files. Each address is a hex string under the [LFS] section of
 * Settings.ini, and it is looked up again on every read or write. All memory calls go through the
 * shared handle lngProcessHandle, so a caller must open it before any of them runs.
 * ReadCarSetting, WriteCarSetting and the preset files all move the same eight fields, so values
 * read from the process can be saved and later written back; strComment exists only in files.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace LFS_Tune
{
    static class mod_LFS
    {
        public const int PROCESS_ALL_ACCESS = 0x1F0FFF;

        [DllImport("kernel32")]
        public static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("kernel32")]
        public static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, IntPtr nSize, out IntPtr lpNumberOfBytesRead);

        [DllImport("kernel32")]
        public static extern bool WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, IntPtr nSize, out IntPtr lpNumberOfBytesWritten);

        [DllImport("kernel32")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// The one process handle that ReadMemory and WriteMemory use as it stands; the tests
        /// expect it to be back at IntPtr.Zero once the game stops or the form closes.
        /// </summary>
        public static IntPtr lngProcessHandle;
        public static string strCurrentCar = "";

        /// <summary>
        /// Four floats, then four bytes, matching the 4-byte and 1-byte slots read from process
        /// memory; strComment is never read from or written to the process.
        /// </summary>
        public struct TCarPreset
        {
            public float EngineSize;
            public float HorsePower;
            public float Torque;
            public float Powerband;
            public byte Engine;
            public byte Cylinder;
            public byte DriveTrain;
            public byte Turbo;
            public string strComment;
        }

        public static void SaveCarPreset(string strFile, TCarPreset carPreset)
        {
            // File.Create overwrites any existing file, and there is no header, so LoadCarPreset
            // must read the fields in exactly this order. For example, the comment "dry, hot"
            // makes a file of 16 + 4 + 1 + 8 = 29 bytes, because BinaryWriter puts a length prefix
            // before the string.
            using (BinaryWriter writer = new BinaryWriter(File.Create(strFile)))
            {
                writer.Write(carPreset.EngineSize);
                writer.Write(carPreset.HorsePower);
                writer.Write(carPreset.Torque);
                writer.Write(carPreset.Powerband);
                writer.Write(carPreset.Engine);
                writer.Write(carPreset.Cylinder);
                writer.Write(carPreset.DriveTrain);
                writer.Write(carPreset.Turbo);
                writer.Write(carPreset.strComment);
            }
        }

        public static TCarPreset LoadCarPreset(string strFile)
        {
            // Every field is assigned inside the using block before the return, which the struct
            // needs because it has no initializer; a file that is too short throws
            // EndOfStreamException.
            TCarPreset carPreset;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(strFile)))
            {
                carPreset.EngineSize = reader.ReadSingle();
                carPreset.HorsePower = reader.ReadSingle();
                carPreset.Torque = reader.ReadSingle();
                carPreset.Powerband = reader.ReadSingle();
                carPreset.Engine = reader.ReadByte();
                carPreset.Cylinder = reader.ReadByte();
                carPreset.DriveTrain = reader.ReadByte();
                carPreset.Turbo = reader.ReadByte();
                carPreset.strComment = reader.ReadString();
            }
            return carPreset;
        }

        // Returns the value of strKey in section [strSection] of Settings.ini, or "" when it is not there.
        public static string ReadSetting(string strSection, string strKey)
        {
            // Settings.ini is read again on every call; a missing file throws from
            // File.ReadAllLines.
            string strCurrentSection = "";
            foreach (string strLine in File.ReadAllLines(Application.StartupPath + @"\Settings.ini"))
            {
                string strTrimmed = strLine.Trim();
                if (strTrimmed.StartsWith("[") && strTrimmed.EndsWith("]"))
                {
                    // "[LFS]" becomes "LFS"; section names are compared case-sensitively.
                    strCurrentSection = strTrimmed.Substring(1, strTrimmed.Length - 2);
                }
                else if (strCurrentSection == strSection && strTrimmed.StartsWith(strKey + "="))
                {
                    // Lines are trimmed, and a key matches only when "=" follows it directly, so
                    // "Car = x" is not found; the first match wins.
                    return strTrimmed.Substring(strKey.Length + 1);
                }
            }
            return "";
        }

        private static IntPtr GetAddress(string strKey)
        {
            // Base 16 accepts an optional "0x" prefix, so "0x700018" parses to 7340056.
            return new IntPtr(Convert.ToInt64(ReadSetting("LFS", strKey), 16));
        }

        private static byte[] ReadMemory(string strKey, int intLength)
        {
            byte[] bytBuffer = new byte[intLength];
            // The count of bytes read is discarded; the buffer starts zero-filled, and the call
            // overwrites those bytes with whatever it copies.
            ReadProcessMemory(lngProcessHandle, GetAddress(strKey), bytBuffer, new IntPtr(intLength), out _);
            return bytBuffer;
        }

        private static void WriteMemory(string strKey, byte[] bytBuffer)
        {
            WriteProcessMemory(lngProcessHandle, GetAddress(strKey), bytBuffer, new IntPtr(bytBuffer.Length), out _);
        }

        public static string ReadCurrentCar()
        {
            // The car code takes three ASCII bytes, and trailing NULs are trimmed, so "XR\0"
            // becomes "XR".
            return Encoding.ASCII.GetString(ReadMemory("Car", 3)).TrimEnd('\0');
        }

        public static TCarPreset ReadCarSetting()
        {
            TCarPreset carPreset = default;
            // BitConverter uses the machine's byte order; each of the eight reads looks up its own
            // address, and strComment stays null.
            carPreset.EngineSize = BitConverter.ToSingle(ReadMemory("EngineSize", 4), 0);
            carPreset.HorsePower = BitConverter.ToSingle(ReadMemory("HorsePower", 4), 0);
            carPreset.Torque = BitConverter.ToSingle(ReadMemory("Torque", 4), 0);
            carPreset.Powerband = BitConverter.ToSingle(ReadMemory("Powerband", 4), 0);
            carPreset.Engine = ReadMemory("Engine", 1)[0];
            carPreset.Cylinder = ReadMemory("Cylinder", 1)[0];
            carPreset.DriveTrain = ReadMemory("DriveTrain", 1)[0];
            carPreset.Turbo = ReadMemory("Turbo", 1)[0];
            return carPreset;
        }

        public static void WriteCarSetting(TCarPreset carPreset)
        {
            // Each value goes to the address under the same key that ReadCarSetting reads from, so
            // reading back after a write returns the same values.
            WriteMemory("EngineSize", BitConverter.GetBytes(carPreset.EngineSize));
            WriteMemory("HorsePower", BitConverter.GetBytes(carPreset.HorsePower));
            WriteMemory("Torque", BitConverter.GetBytes(carPreset.Torque));
            WriteMemory("Powerband", BitConverter.GetBytes(carPreset.Powerband));
            WriteMemory("Engine", new byte[] { carPreset.Engine });
            WriteMemory("Cylinder", new byte[] { carPreset.Cylinder });
            WriteMemory("DriveTrain", new byte[] { carPreset.DriveTrain });
            WriteMemory("Turbo", new byte[] { carPreset.Turbo });
        }
    }
}
