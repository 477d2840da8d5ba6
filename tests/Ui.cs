using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives frm_Main as its controls and events do, and reads what it shows and writes.
/// </summary>
static class Ui
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    public static frm_Main Open()
    {
        var form = new frm_Main();
        form.Show();
        Application.DoEvents();
        return form;
    }

    public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Private).GetValue(o);

    public static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Private).Invoke(o, args);

    public static void Click(frm_Main form, string button) => Get<ToolStripButton>(form, button).PerformClick();

    /// <summary>Hands file names to the window the way a drag does.</summary>
    public static void Drop(frm_Main form, params string[] files) =>
        Call(form, "frm_Main_DragEnter", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.None));

    public static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

    /// <summary>Draws words black on white and saves the picture as a file.</summary>
    public static string Picture(string path, int width, int height, string words = "")
    {
        using (var bmp = new Bitmap(width, height))
        using (var g = Graphics.FromImage(bmp))
        using (var font = new Font(FontFamily.GenericSansSerif, 40))
        {
            g.Clear(Color.White);
            g.DrawString(words, font, Brushes.Black, 20, 20);
            bmp.Save(path);
        }
        return path;
    }

    /// <summary>Runs an action and closes each message box it shows, returning their texts.</summary>
    public static List<string> Messages(Action action)
    {
        var shown = new List<string>();
        var timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                shown.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                box.Close();
            }
        };
        timer.Start();
        try { action(); } finally { timer.Dispose(); }
        return shown;
    }

    /// <summary>The files the program has written under ocr, named as it names them.</summary>
    public static string[] Outputs(string extension)
    {
        var prefix = Application.StartupPath + "\\ocr\\";
        return Directory.GetFiles(Path.GetDirectoryName(prefix + "x")).Where(f => f.StartsWith(prefix) && f.EndsWith(extension)).ToArray();
    }

    /// <summary>Runs an action and returns the one file of that kind it wrote under ocr.</summary>
    public static string NewOutput(string extension, Action action)
    {
        var before = Outputs(extension);
        action();
        return Assert.Single(Outputs(extension).Except(before));
    }

    /// <summary>The text of an Office Open XML part inside a .docx or .xlsx, markup removed.</summary>
    public static string ZipText(string file, string part)
    {
        using (var zip = System.IO.Compression.ZipFile.OpenRead(file))
        using (var reader = new StreamReader(zip.GetEntry(part).Open()))
            return System.Text.RegularExpressions.Regex.Replace(reader.ReadToEnd(), "<[^>]+>", " ");
    }
}
