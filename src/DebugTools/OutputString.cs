/**
 * StringBuilder 记录显示信息
 * 可设定最大显示数量
 */

using System;
namespace DebugTools
{
    public class OutputString
    {
        /// <summary>
        /// Line limit used by Print; SetLineNum turns negative values into 1 but keeps 0.
        /// </summary>
        static private int MAX_OUTPUT_LEN = 10;
        static private string _str = string.Empty;
        public OutputString()
        {
            
        }

        static public string strvalue
        {
            get
            {
                return _str;
            }
        }
        
        /// <summary>
        /// 设置最大显示数
        /// </summary>
        /// <param name="line">最大显示数量</param>
        static public void SetLineNum(int line)
        {
            MAX_OUTPUT_LEN = line;
            if (MAX_OUTPUT_LEN < 0)
                MAX_OUTPUT_LEN = 1;
        }
        
        /// <summary>
        /// Trims before appending: with limit 3 and a buffer of lines a, b, c and d each ending in
        /// a newline, the split gives five pieces, pieces 2 and 3 are kept as c and d, the empty
        /// last piece is dropped and str is appended, so the buffer can exceed the limit again
        /// until the next call.
        /// </summary>
        static public string Print(string str)
        {
            string[] out_put_list = _str.Split('\n');
            if (out_put_list.Length > MAX_OUTPUT_LEN)
            {
                _str = string.Empty;
                int start = out_put_list.Length - MAX_OUTPUT_LEN;
                for (int i = start; i < out_put_list.Length - 1; i++)
                    _str += out_put_list[i] + '\n';
                    
                _str += str;
                return _str;
            }
            _str += str;
            return _str;
        }

        static public void Log(string str)
        {
            Print(str + '\n');
        }
        
        static public void Clear()
        {
            _str = string.Empty;
        }
    }
}
