using System.Windows.Forms;
using HalconDotNet;
using MvCamCtrl.NET;

using System.Drawing.Imaging;
using System.Resources;
using VI;
using Matrox.MatroxImagingLibrary;

using Microsoft.Win32;
using System.ServiceProcess;
using System.Net.Sockets;
using System.Timers;

using System.Runtime.Serialization.Formatters.Binary;


using System.Security.Cryptography;
