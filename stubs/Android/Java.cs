// Stand-in for the Java.Lang, Java.Lang.Reflect and Java.IO bindings of Mono.Android: only what the
// app names. Reflection on Android classes (the embedded-tabs call) finds nothing to change here.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Class Class => new Class();

        public static implicit operator Object(bool value) => new Boolean(value);

        public virtual void Dispose() { }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public class Class : Object
    {
        /// <summary>
        /// Any name and parameter list gives a Method here, while Java throws NoSuchMethodException
        /// for a method the class does not declare.
        /// </summary>
        public Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes) => new Reflect.Method();
    }

    public sealed class Boolean : Object
    {
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public static Boolean False { get; } = new Boolean(false);
        public static Class Type { get; } = new Class();
        public override string ToString() => value.ToString();
    }
}

namespace Java.Lang.Reflect
{
    public class Method : Java.Lang.Object
    {
        public bool Accessible { get; set; }
        public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args) => null;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public override string ToString() => Path;
    }

    public class IOException : Java.Lang.Throwable { }

    public class Reader : Java.Lang.Object
    {
        protected System.IO.TextReader Text;
        internal System.IO.TextReader TextReader => Text;
        public void Close() => Text.Dispose();
    }

    public class InputStreamReader : Reader
    {
        public InputStreamReader(System.IO.Stream stream) { Text = new System.IO.StreamReader(stream); }
    }

    public class BufferedReader : Reader
    {
        public BufferedReader(Reader reader) { Text = reader.TextReader; }
        public string ReadLine() => Text.ReadLine();
    }

}
