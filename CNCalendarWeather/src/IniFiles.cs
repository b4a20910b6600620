/*
 * Reads and writes a plain INI text file without caching: every call loads all lines again, finds
 * a key by scanning section headers, and a write rewrites the whole file. ReadString and ReadBool
 * fall back to the caller's default when the file, section or key is absent. WriteString creates
 * whatever is missing and leaves other lines as they were. Section and key names match without
 * regard to case, and the path is the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ReadWriteIni
{
    /// <summary>
    /// ini 配置文件读写：[section] 行与 key=value 行
    /// </summary>
    public class IniFiles
    {
        private readonly string fileName;

        public IniFiles(string path)
        {
            fileName = path;
        }

        /// <summary>
        /// 读字符串，文件、节或键不存在时返回默认值
        /// </summary>
        public string ReadString(string section, string ident, string defaultValue)
        {
            var lines = ReadLines();
            int index = FindKey(lines, section, ident);
            if (index < 0)
                return defaultValue;
            // Only the first '=' splits the line, so "a = b=c" reads as "b=c", with spaces around
            // the value trimmed.
            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 读布尔值，不是 True/False 的文字也返回默认值
        /// </summary>
        public bool ReadBool(string section, string ident, bool defaultValue)
        {
            bool result;
            // TryParse ignores case, so "true" or "TRUE" work, but "1" or "yes" give the default.
            return bool.TryParse(ReadString(section, ident, defaultValue.ToString()), out result) ? result : defaultValue;
        }

        /// <summary>
        /// 写字符串，缺少的文件、节或键会被创建，其余内容不变
        /// </summary>
        public void WriteString(string section, string ident, string value)
        {
            var lines = ReadLines();
            int index = FindKey(lines, section, ident);
            if (index < 0)
            {
                // Example: for ["[A]","x=1","[B]"], writing y=2 into A scans from index 1, stops
                // at "[B]" and inserts at 2, giving ["[A]","x=1","y=2","[B]"]; a missing section
                // is appended, so the key lands at the end.
                int sectionIndex = lines.FindIndex(line => IsSection(line, section));
                if (sectionIndex < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionIndex = lines.Count - 1;
                }
                // 新键放在本节最后，下一节之前
                index = sectionIndex + 1;
                while (index < lines.Count && !lines[index].TrimStart().StartsWith("["))
                    index++;
                lines.Insert(index, "");
            }
            lines[index] = ident + "=" + value;
            // The whole list is written back, so the file is created when absent.
            File.WriteAllLines(fileName, lines);
        }

        public void WriteBool(string section, string ident, bool value)
        {
            WriteString(section, ident, value.ToString());
        }

        private List<string> ReadLines()
        {
            // A missing file gives an empty list, which makes reads return defaults and writes
            // start a new file.
            return File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName)) : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 键所在的行号，没有时为 -1；节名与键名同 Windows 一样不分大小写
        /// </summary>
        private static int FindKey(List<string> lines, string section, string ident)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // Any line starting with '[' switches sections, so keys above the first header are
                // never found; with duplicate keys the first one wins.
                if (line.StartsWith("["))
                    inSection = IsSection(line, section);
                else if (inSection && line.Contains("=") &&
                         string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), ident, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
