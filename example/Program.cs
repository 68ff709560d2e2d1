using System;
using System.Collections.Generic;
using ShareManagement;

namespace Example
{
    /// <summary>
    /// 共享命令行给出的目录，列出共享，再删除刚创建的共享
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
                    names.Add(manager.ShareFolder(path));
                    Console.WriteLine("已共享：" + names[names.Count - 1]);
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
                Console.WriteLine(share.Name + " " + share.Path + " " + manager.IsShared(share.Path));
            }
        }
    }
}
