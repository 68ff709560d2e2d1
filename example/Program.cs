/*
 * Shares each folder path given on the command line and prints the resulting share name, or that
 * path's error message. It then lists all shares before and after deleting the shares this run
 * created. A listener registered first prints a line whenever the manager raises its change event.
 */
using System;
using System.Collections.Generic;
using ShareManagement;

namespace Example
{
    /// <summary>
    /// ShareManager 的示例
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ShareManager manager = new ShareManager();
            manager.AddShareChanged(delegate { Console.WriteLine("共享已变更"); });
            List<string> names = new List<string>();
            foreach (string path in args)
            {
                try
                {
                    string name = manager.ShareFolder(path);
                    names.Add(name);
                    Console.WriteLine("已共享：" + name);
                }
                catch (Exception e)
                {
                    Console.WriteLine(path + "：" + e.Message);
                }
            }
            PrintShares(manager);
            manager.DeleteShares(names);
            PrintShares(manager);
        }

        static void PrintShares(ShareManager manager)
        {
            Console.WriteLine("共享列表：");
            foreach (ShareInterop.NetShareInfo share in manager.EnumerateShares())
            {
                // The third column is whether IsShared reports that share's path as shared.
                Console.WriteLine(share.Name + " " + share.Path + " " + manager.IsShared(share.Path));
            }
        }
    }
}
