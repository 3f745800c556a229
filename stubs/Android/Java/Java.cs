// Stands in for the Java.Lang, Java.Lang.Reflect and Java.IO bindings of Xamarin.Android's Mono.Android.
// Java.Lang is kept to the few names the app reaches (Object, Class, ICharSequence, Runtime, Process) so that
// files importing both System and Java.Lang stay unambiguous.
using System;
using System.Diagnostics;
using System.Reflection;

namespace Java.Lang
{
    /// <summary>
    /// Base of every bound Java type. Instances are plain .NET objects here.
    /// </summary>
    public class Object
    {
        public Class Class => new Class(GetType());

        /// <summary>
        /// Java strings come back as wrapped objects (for example a manifest meta-data value in a Bundle).
        /// </summary>
        public static explicit operator string(Object value) => value?.ToString();
    }

    /// <summary>
    /// A .NET object carried where Android hands out a Java object (Bundle values, adapter items).
    /// </summary>
    internal sealed class Wrapper : Object
    {
        private readonly object value;

        public Wrapper(object value)
        {
            this.value = value;
        }

        public override string ToString() => value?.ToString();
    }

    public class Class : Object
    {
        private readonly Type type;

        internal Class(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// Finds a field declared by this class (Java names, for example Typeface's MONOSPACE).
        /// </summary>
        public Reflect.Field GetDeclaredField(string name)
        {
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (field == null)
            {
                throw new MissingFieldException(type.FullName, name);
            }

            return new Reflect.Field(field);
        }
    }

    public interface ICharSequence
    {
    }

    public class Runtime : Object
    {
        private static readonly Runtime Instance = new Runtime();

        public static Runtime GetRuntime() => Instance;

        /// <summary>
        /// Starts the real process; its output is read and dropped so it cannot block on a full pipe.
        /// </summary>
        public Process Exec(string[] cmdarray)
        {
            var info = new ProcessStartInfo(cmdarray[0])
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            for (var i = 1; i < cmdarray.Length; i++)
            {
                info.ArgumentList.Add(cmdarray[i]);
            }

            var process = System.Diagnostics.Process.Start(info);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return new Process(process);
        }
    }

    public class Process : Object
    {
        private readonly System.Diagnostics.Process process;

        internal Process(System.Diagnostics.Process process)
        {
            this.process = process;
        }

        /// <summary>
        /// Blocks until the process ends and returns its exit code.
        /// </summary>
        public int WaitFor()
        {
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>
        /// Ends the process if it still runs and releases its streams and handle.
        /// </summary>
        public void Destroy()
        {
            if (!process.HasExited)
            {
                process.Kill();
            }

            process.Dispose();
        }
    }
}

namespace Java.Lang.Reflect
{
    public class AccessibleObject : Java.Lang.Object
    {
        public bool Accessible { get; set; }
    }

    public class Field : AccessibleObject
    {
        private readonly FieldInfo field;

        internal Field(FieldInfo field)
        {
            this.field = field;
        }

        /// <summary>
        /// Sets the field (obj is null for a static field); a private field needs Accessible first, as in Java.
        /// </summary>
        public void Set(Java.Lang.Object obj, Java.Lang.Object value)
        {
            if (!field.IsPublic && !Accessible)
            {
                throw new FieldAccessException($"Field {field.Name} is not accessible");
            }

            field.SetValue(obj, value);
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
