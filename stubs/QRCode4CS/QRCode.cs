// Stand-in for the missing part of the QRCode4CS library (not served by NuGet): QRCode, Options,
// QRMath and Error, written from their callers. QRCode hands the encoding on to QRCoder.
using System;
using QRCoder;

namespace QRCode4CS
{
  public class Error : Exception
  {
    public Error() { }
    public Error(string message) : base(message) { }
  }

  public class Options
  {
    public string Text { get; private set; }
    public int TypeNumber { get; set; }
    public QRErrorCorrectLevel CorrectLevel { get; set; }

    public Options(string text)
    {
      Text = text;
      TypeNumber = 4;
      CorrectLevel = QRErrorCorrectLevel.H;
    }
  }

  /// <summary>GF(256) exponent and log tables over the QR polynomial x^8+x^4+x^3+x^2+1.</summary>
  public static class QRMath
  {
    static readonly int[] EXP_TABLE = new int[256];
    static readonly int[] LOG_TABLE = new int[256];

    static QRMath()
    {
      for (int i = 0; i < 8; i++)
      {
        EXP_TABLE[i] = 1 << i;
      }
      for (int i = 8; i < 256; i++)
      {
        EXP_TABLE[i] = EXP_TABLE[i - 4] ^ EXP_TABLE[i - 5] ^ EXP_TABLE[i - 6] ^ EXP_TABLE[i - 8];
      }
      for (int i = 0; i < 255; i++)
      {
        LOG_TABLE[EXP_TABLE[i]] = i;
      }
    }

    public static int GLog(int n)
    {
      if (n < 1)
      {
        throw new Error("glog(" + n + ")");
      }
      return LOG_TABLE[n];
    }

    public static int GExp(int n)
    {
      return EXP_TABLE[((n % 255) + 255) % 255];
    }
  }

  public class QRCode
  {
    const int QUIET_ZONE = 4;

    readonly Options options;
    QRCodeData data;

    public QRCode(Options options)
    {
      this.options = options;
    }

    public void Make()
    {
      QRCodeGenerator.ECCLevel level;
      switch (options.CorrectLevel)
      {
        case QRErrorCorrectLevel.M: level = QRCodeGenerator.ECCLevel.M; break;
        case QRErrorCorrectLevel.Q: level = QRCodeGenerator.ECCLevel.Q; break;
        case QRErrorCorrectLevel.H: level = QRCodeGenerator.ECCLevel.H; break;
        default: level = QRCodeGenerator.ECCLevel.L; break;
      }
      using (var generator = new QRCodeGenerator())
      {
        data = generator.CreateQrCode(options.Text, level, requestedVersion: options.TypeNumber);
      }
    }

    public int GetModuleCount()
    {
      return options.TypeNumber * 4 + 17;
    }

    public bool IsDark(int row, int col)
    {
      return data.ModuleMatrix[row + QUIET_ZONE][col + QUIET_ZONE];
    }
  }
}
