// Stand-in for the jump list of the Windows API Code Pack (not served by any registry here).
// It keeps the categories and tasks it is given and, on Refresh, writes to standard output what
// the real taskbar's jump list would then show.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAPICodePack.Shell;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum JumpListKnownCategoryType
    {
        Neither
    }

    public interface IJumpListTask
    {
    }

    public class JumpListLink : IJumpListTask
    {
        public JumpListLink(string pathValue, string titleValue)
        {
            Path = pathValue;
            Title = titleValue;
        }

        public string Path { get; private set; }

        public string Title { get; private set; }

        public string Arguments { get; set; }

        public IconReference IconReference { get; set; }
    }

    public class JumpListCustomCategory
    {
        public JumpListCustomCategory(string categoryName)
        {
            Name = categoryName;
            Items = new List<JumpListLink>();
        }

        public string Name { get; private set; }

        public List<JumpListLink> Items { get; private set; }

        public void AddJumpListItems(params JumpListLink[] items)
        {
            Items.AddRange(items);
        }
    }

    public class JumpList
    {
        private JumpList()
        {
            Categories = new List<JumpListCustomCategory>();
            Tasks = new List<IJumpListTask>();
        }

        public static JumpList CreateJumpList()
        {
            return new JumpList();
        }

        public uint MaxSlotsInList
        {
            get { return 10; }
        }

        public JumpListKnownCategoryType KnownCategoryToDisplay { get; set; }

        public List<JumpListCustomCategory> Categories { get; private set; }

        public List<IJumpListTask> Tasks { get; private set; }

        public void AddCustomCategories(params JumpListCustomCategory[] customCategories)
        {
            Categories.AddRange(customCategories);
        }

        public void AddUserTasks(params IJumpListTask[] tasks)
        {
            Tasks.AddRange(tasks);
        }

        public void Refresh()
        {
            foreach (JumpListCustomCategory category in Categories)
            {
                Console.WriteLine("Taskbar: jump list {0}: {1}", category.Name, string.Join(" | ", category.Items.Select(i => i.Title)));
            }
            Console.WriteLine("Taskbar: jump list tasks: {0}", string.Join(" | ", Tasks.OfType<JumpListLink>().Select(t => t.Title)));
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell
{
    public struct IconReference
    {
        public IconReference(string moduleName, int resourceId)
        {
            ModuleName = moduleName;
            ResourceId = resourceId;
        }

        public string ModuleName { get; private set; }

        public int ResourceId { get; private set; }
    }
}
