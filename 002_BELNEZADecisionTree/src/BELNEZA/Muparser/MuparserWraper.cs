using System;
using System.Runtime.InteropServices;

namespace BELNEZA.Muparser
{
    /// <summary>
    /// Thin P/Invoke bindings to the native muparser C API using cdecl. Strings are marshalled as
    /// ANSI where a CharSet is given. Handles from mupCreate and mupCreateVar must be released with
    /// mupRelease and mupReleaseVar.
    /// </summary>
    public static class MuparserWraper
    {
        /// <summary>
        ///  创建一个公式对象：按系统进行解析 然后初始化 有外部变量
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr mupCreate(Int32 nType);

        /// <summary>
        /// 释放对象
        /// </summary>
        /// <param name="a_pParser"></param>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void mupRelease(IntPtr a_pParser);

        /// <summary>
        /// 定义一批变量（变量数组）
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="name"></param>
        /// <param name="var"></param>
        [DllImport("muparser.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void mupDefineBulkVar(IntPtr parser, String name, IntPtr var);

        /// <summary>
        /// 定义变量
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="name"></param>
        /// <param name="var"></param>
        [DllImport("muparser.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void mupDefineVar(IntPtr parser, String name, IntPtr var); //内部变量

        /// <summary>
        /// 移除变量
        /// </summary>
        /// <param name="a_pParser"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr mupRemoveVar(IntPtr a_pParser, String name);

        /// <summary>
        /// 常量
        /// </summary>
        /// <param name="a_pParser"></param>
        /// <param name="a_szName"></param>
        /// <param name="a_fVal"></param>
        [DllImport("muparser.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void mupDefineConst(IntPtr a_pParser, String a_szName, Double a_fVal);

        /// <summary>
        /// 设置解释式
        /// </summary>
        /// <param name="a_pParser"></param>
        /// <param name="a_szExpr"></param>
        [DllImport("muparser.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void mupSetExpr(IntPtr a_pParser, String a_szExpr);

        /// <summary>
        /// 批量计算
        /// </summary>
        /// <param name="a_pParser"></param>
        /// <param name="results"></param>
        /// <param name="nBulkSize"></param>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern double mupEvalBulk(IntPtr a_pParser, IntPtr results, Int32 nBulkSize);

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="a_pParser"></param>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern double mupEval(IntPtr a_pParser);

        /// <summary>
        /// 上次计算是否出错
        /// </summary>
        /// <param name="a_pParser"></param>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 mupError(IntPtr a_pParser);

        /// <summary>
        /// 创建变量
        /// </summary>
        /// <returns></returns>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr mupCreateVar();

        /// <summary>
        /// 释放变量
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        [DllImport("muparser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr mupReleaseVar(IntPtr var);
    }
}
