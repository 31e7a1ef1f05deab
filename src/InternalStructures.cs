using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Drawing.Design;
using System.Drawing;

using Telsalin.Diagnostics;

                   // Internal Structures 

   [StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
      internal struct TelsalinLoad // Size=88
      {
      }
   
   [StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
      internal struct HDC__ // Size=4
      {
      }
   
   [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
      internal struct CARRY_RES // Size=8
      {
      }
   
   [StructLayout(LayoutKind.Sequential, Size=32), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
      internal struct Bigint // Size=32
      {
      }
   
   [StructLayout(LayoutKind.Sequential, Size=44), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
      internal struct BCinfo // Size=44
      {
      }
