/*
 * Console entry point: reads an action and a path from the arguments and, for the custom-style
 * delete action, hands the path to KOOXML4ClearCustomStyles.RemoveCustomStyles, printing any
 * exception.
 */
using SymeLia.Common;
using SymeLia.Common.KIO;
using System;

namespace KWrapper64 {
    class Program {
        static void Main(string[] args) {
            try {
                if (args.Length == 0) {
                    Console.WriteLine("arg fail");
                }
                else {
                    var action = args[0];
                    // With only one argument this index throws, and the catch below prints the
                    // exception.
                    var path = args[1];
                    // Any other action string does nothing.
                    if (action == "--delete_customStyle") {
                        DeleteCustmoStyle(path);
                    }
                }
            }
            catch (Exception ex) {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// 调用xml原生方法删除自定义样式
        /// </summary>
        static void DeleteCustmoStyle(string path) {
            KOOXML4ClearCustomStyles.RemoveCustomStyles(path);
        }
    }
}
