/*
 * Keeps forms in two shared static collections: a key-to-form dictionary and a list whose order
 * sets stacking. AddForm, RemoveForm and BringToFront keep both in step, and UpdateFormPositions
 * then cascades the forms by list index so the last one ends on top.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing; // ⬅️ 必须引入这个

namespace TALLERIO
{
    /// <summary>
    /// 管理表单的生命周期、堆叠与顺序。
    /// </summary>
    public class FormManager
    {
        /// <summary>
        /// 通过表单名字索引，方便外部调用
        /// </summary>
        public static Dictionary<string, Form> loadedForms = new Dictionary<string, Form>();

        /// <summary>
        /// 表单加载顺序缓存
        /// </summary>
        public static List<Form> formLoadOrder = new List<Form>();

        /// <summary>
        /// 添加并缓存新表单 (避免重复添加)
        /// </summary>
        public static void AddForm(string key, Form form)
        {
            // A repeated key is ignored, so the form first stored under it stays.
            if (!loadedForms.ContainsKey(key))
            {
                loadedForms[key] = form;
                formLoadOrder.Add(form);
                Console.WriteLine($"Added form: {key}");
            }
        }

        /// <summary>
        /// 清空所有表单及其登记
        /// </summary>
        public static void ClearAllForms()
        {
            loadedForms.Clear();
            formLoadOrder.Clear();
        }

        /// <summary>
        /// 彻底删除表单绑定
        /// </summary>
        public static void RemoveForm(string key)
        {
            if (loadedForms.ContainsKey(key))
            {
                // The form must be fetched before the key is dropped, because the list removal
                // needs the instance.
                var form = loadedForms[key];
                formLoadOrder.Remove(form);
                loadedForms.Remove(key);
                Console.WriteLine($"Removed form: {key}");
            }
        }

        /// <summary>
        /// 将表单提至最前端
        /// </summary>
        public static void BringToFront(string key)
        {
            if (loadedForms.ContainsKey(key))
            {
                var form = loadedForms[key];
                form.BringToFront();
                // Moving the form to the end of the list keeps it on top after the next
                // UpdateFormPositions call.
                formLoadOrder.Remove(form);
                formLoadOrder.Add(form);
                Console.WriteLine($"Brought to front: {key}");
            }
        }

        /// <summary>
        /// 更新表单层级展示、偏移位置
        /// </summary>
        public static void UpdateFormPositions(int offsetX = 28, int offsetY = 28)
        {
            // Any exception ends the loop silently, and forms already moved keep their new place.
            try
            {
                for (int i = 0; i < formLoadOrder.Count; i++)
                {
                    var form = formLoadOrder[i];
                    // With the default offsets, index 2 gives (56, 56).
                    form.Location = new Point(i * offsetX, i * offsetY);
                    // Raising the forms in list order leaves the last one topmost.
                    form.BringToFront();
                }

                Console.WriteLine("Updated form positions");
            }
            catch
            {
                // 忽略异常
            }
        }
    }
}
