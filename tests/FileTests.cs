using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using TelsalinHost;
using Xunit;

public unsafe class FileTests
{
  static string Read(Host host, string file, int bytes)
  {
    fixed (char* f = file)
    {
      IntPtr p = ((delegate* unmanaged[Cdecl]<IntPtr, char*, int, IntPtr>)host.Entry("ReadUnicodeFile"))(host.sd, f, bytes);
      return p == IntPtr.Zero ? null : (string)host.Value(p, typeof(string));
    }
  }

  [Fact]
  public void ReadUnicodeFileReadsUtf8AndUtf16WithBom()
  {
    using (Host host = new Host())
    {
      string f = Path.GetTempFileName();
      File.WriteAllText(f, "Grüße ⍴⍳", new UTF8Encoding(true));
      Assert.Equal("Grüße ⍴⍳", Read(host, f, -1));
      Assert.Equal("Gr", Read(host, f, 2));
      File.WriteAllText(f, "Grüße ⍴⍳", new UnicodeEncoding(false, true));
      Assert.Equal("Grüße ⍴⍳", Read(host, f, -1));
      File.Delete(f);
      Assert.Null(Read(host, f, -1));
    }
  }

  [Fact]
  public void ConfigFileGetsTheCompilersOnce()
  {
    string f = Path.GetTempFileName();
    File.WriteAllText(f, "<configuration><system.web><compilation><compilers/></compilation></system.web></configuration>");
    MethodInfo add = typeof(Telsalin.APs).Assembly.GetType("Module1").GetMethod("AddSupportToConfigFile", BindingFlags.NonPublic | BindingFlags.Static);
    add.Invoke(null, new object[] { f, 0 });
    add.Invoke(null, new object[] { f, 1 });
    XmlDocument doc = new XmlDocument();
    doc.Load(f);
    Assert.Equal(2, doc.SelectNodes("/configuration/system.web/compilation/compilers/compiler[@language='telsalin']").Count);
    Assert.Equal(2, doc.SelectNodes("/configuration/system.codedom/compilers/compiler[@extension='.apl' or @extension='.dws']").Count);
    Assert.Equal("true", doc.SelectSingleNode("/configuration/system.web/compilation/@debug").Value);
    Assert.Equal("SYSTEM", doc.SelectSingleNode("/configuration/system.web/processModel/@userName").Value);
    File.Delete(f);
  }
}
