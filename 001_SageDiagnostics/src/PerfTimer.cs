using System;
using System.Diagnostics;

namespace Sage.Diagnostics
{
  /// <summary>
  /// Times a piece of work in seconds, for trace lines such as "Read table {0} in {1} seconds.".
  /// Seconds gives whole seconds; Verbose (also spelt VerboseTrace) gives milliseconds too.
  /// </summary>
  public class PerfTimer
  {
    public enum OutputType
    {
      Verbose,
      VerboseTrace = Verbose,
      Seconds
    }

    private readonly OutputType _outputType;
    private readonly Stopwatch  _stopwatch = new Stopwatch();
    private          TimeSpan   _intervalStart;

    public PerfTimer(OutputType outputType)
    {
      _outputType = outputType;
    }

    public void Start()
    {
      _intervalStart = TimeSpan.Zero;
      _stopwatch.Restart();
    }

    /// <summary>
    /// Seconds since Start.
    /// </summary>
    public double TotalTime
    {
      get { return Round(_stopwatch.Elapsed); }
    }

    /// <summary>
    /// Seconds since Start or since the last read of IntervalTime.
    /// </summary>
    public double IntervalTime
    {
      get
      {
        var now      = _stopwatch.Elapsed;
        var interval = now - _intervalStart;
        _intervalStart = now;
        return Round(interval);
      }
    }

    private double Round(TimeSpan time)
    {
      return Math.Round(time.TotalSeconds, _outputType == OutputType.Seconds ? 0 : 3);
    }
  }
}
