/*
 * Exercises shared client code with no server: the JSON model manager's load, save and backup
 * cycle against real files, the Motion and TestCell gRPC converters in both directions, how each
 * family of converters treats unmapped enum values, the report resources, and the tolerance
 * comparisons. Each test builds its own inputs, so the tests share no state. The file test uses a
 * GUID file name and deletes both the file and its backup at the end.
 */
using System.Reflection;
using ClientsShared;
using ClientsShared.Metrics;
using ClientsShared.ModelManagement;
using ClientsShared.Motion.Models;
using ClientsShared.TestCell.Models.Status;
using Xunit;
using MotionConverters = ClientsShared.Motion.Grpc.GrpcConverters;
using MotionGrpc = ClientsShared.Motion.Grpc;
using MotionStatusModel = ClientsShared.Motion.Models.Status.StatusModel;
using Resources = ClientsShared.Properties.Resources;
using TestCellConverters = ClientsShared.TestCell.Grpc.GrpcConverters;
using TestCellGrpc = ClientsShared.TestCell.Grpc;

namespace Tests;

public class SharedTests
{
    [Fact]
    public void JsonModelManagerLoadsDefaultsSavesThemAndKeepsABackup()
    {
        // Load and TrySave write into this directory, so it must exist first; the GUID name keeps
        // repeated or parallel runs from touching the same file.
        Directory.CreateDirectory(ModelPaths.DirectoryConfigurations);
        var name = $"metrics-{Guid.NewGuid()}.json";
        var path = ModelPaths.DirectoryConfigurations + name;
        var manager = new JsonModelManager<MetricsModel>(name);

        // No file exists yet, so Load falls back to a default model and writes it out, which is
        // why the file already holds the zero count.
        manager.Load();
        Assert.Equal(0, manager.Value.Instrument.SamplesRan);
        Assert.Contains("\"SamplesRan\": 0", File.ReadAllText(path));

        manager.Value.Instrument.SamplesRan = 12;
        manager.Value.VacuumPump.RuntimeHrs = 1.5;
        Assert.True(manager.TrySave());
        // TrySave copies the previous file to the .bak path before writing, so the backup still
        // holds 0 while the main file now holds 12.
        Assert.Contains("\"SamplesRan\": 0", File.ReadAllText(path + ".bak"));
        // A second manager reads the file again, so the assertion checks what was saved rather
        // than what was left in memory.
        var reloaded = new JsonModelManager<MetricsModel>(name);
        reloaded.Load();
        Assert.Equal((12, 1.5), (reloaded.Value.Instrument.SamplesRan, reloaded.Value.VacuumPump.RuntimeHrs));

        // For unparsable content, Load moves the bad text into the backup, replacing the earlier
        // backup that held 0, then returns to defaults and rewrites the main file.
        File.WriteAllText(path, "{ not json");
        reloaded.Load();
        Assert.Equal(0, reloaded.Value.Instrument.SamplesRan);
        Assert.Equal("{ not json", File.ReadAllText(path + ".bak"));
        Assert.Contains("\"SamplesRan\": 0", File.ReadAllText(path));
        File.Delete(path);
        File.Delete(path + ".bak");
    }

    [Fact]
    public void MotionStatusModelRoundTripsThroughGrpc()
    {
        // Negative and fractional values and a non-default enum make a sign or type slip in either
        // converter visible in the text.
        var model = new MotionStatusModel
        {
            BitDirectionsLower = 1,
            BitDirectionsUpper = 2,
            BitStatesLower = -3,
            BitStatesUpper = 4,
            IsCoffLoaded = true,
            StopImmediateState = StopImmediateMode.ClearFeedHold,
        };
        model.Gantry.CurrentPosition = 5.5;
        model.Volume.EncoderPosition = 6.5;
        model.Height.IsDone = true;
        model.Tray1.IsEnabled = true;
        model.Tray2.CurrentPosition = -7;

        // Both sides are compared as formatted text, which covers every nested axis section in one
        // assertion.
        var text = MotionStatusModelUtilities(MotionConverters.FromGrpc(MotionConverters.ToGrpc(model)));

        Assert.Equal(MotionStatusModelUtilities(model), text);
        // The prefix pins the format: top-level fields joined by commas, then a tab before each
        // axis section such as Gantry.
        Assert.StartsWith("BitDirectionsLower: 1, BitDirectionsUpper: 2, BitStatesLower: -3, BitStatesUpper: 4, IsCoffLoaded: True, StopImmediateState: ClearFeedHold\tGantry: CurrentPosition: 5.5,", text);
    }

    [Fact]
    public void MotionEnumsConvertByNameBothWaysAndRefuseUnmappedValues()
    {
        // Every defined member must survive a round trip, so an enum member added without a
        // mapping fails here.
        foreach (var direction in Enum.GetValues<DirectionMotor>())
        {
            Assert.Equal(direction, MotionConverters.FromGrpc(MotionConverters.ToGrpc(direction)));
        }

        foreach (var direction in Enum.GetValues<DirectionBit>())
        {
            Assert.Equal(direction, MotionConverters.FromGrpc(MotionConverters.ToGrpc(direction)));
        }

        foreach (var mode in Enum.GetValues<StopImmediateMode>())
        {
            Assert.Equal(mode, MotionConverters.FromGrpc(MotionConverters.ToGrpc(mode)));
        }

        Assert.Equal(MotionGrpc.Direction.Negative, MotionConverters.ToGrpc(DirectionMotor.Negative));
        // The Motion converters throw NotImplementedException for any value outside their mapping,
        // in both directions, and 0 is unmapped for DirectionMotor.
        Assert.Throws<NotImplementedException>(() => MotionConverters.FromGrpc((MotionGrpc.Direction)7));
        Assert.Throws<NotImplementedException>(() => MotionConverters.ToGrpc((DirectionMotor)0));
        Assert.Throws<NotImplementedException>(() => MotionConverters.FromGrpc((MotionGrpc.ParamsSetBitType.Types.Direction)2));
        Assert.Throws<NotImplementedException>(() => MotionConverters.ToGrpc((DirectionBit)2));
        Assert.Throws<NotImplementedException>(() => MotionConverters.FromGrpc((MotionGrpc.StopImmediateMode)3));
        Assert.Throws<NotImplementedException>(() => MotionConverters.ToGrpc((StopImmediateMode)3));
    }

    [Fact]
    public void TestCellStatusModelRoundTripsWithEveryNestedEnum()
    {
        var model = new StatusModel
        {
            CurrentOperation = TestState.Empty,
            ErrorList = new Errors { HeatOverTemp = true, RtdUnplugged = true },
            InitList = new Inits { HeatState = Heat.InputResistanceHigh, RtdState = Rtd.ConfigureFailed, TubeState = Tube.FailedTest },
            Pid = new PidInfo { WhichPID = 1, TermD = 0.5, TermOut = 9 },
            SensorBottom = new SensorStatus { IsCovered = true, Voltage = 7 },
            SensorTop = new SensorStatus { Voltage = 8 },
            SensorType = SensorType.Failed,
            Temperature = new TemperatureStatus { Actual = 40.5, IsStable = true },
            Test = new TestInfo { DropNumber = 2, LastEfflux = 300.25, TestStatus = TestState.Failed },
        };

        // The reply's SensorType and stability flag are checked directly before the whole round
        // trip is compared as text.
        var reply = TestCellConverters.ToGrpc(model);

        Assert.Equal(TestCellGrpc.ResponseGetStatus.Types.SensorTypes.SensorFailed, reply.SensorType);
        Assert.True(reply.Temperatures.IsTempStable);
        Assert.Equal(model.ToString(), TestCellConverters.FromGrpc(reply).ToString());
        // ToString writes Name=Value pairs joined by commas across the nested sections, and unset
        // doubles print as 0, as TermP=0 and TermI=0 show.
        Assert.Contains("CurrentOperation=Empty,", model.ToString());
        Assert.Contains("TubeState=FailedTest,WhichPID=1,TermP=0,TermI=0,TermD=0.5,TermOut=9,IsCovered=True,Voltage=7,", model.ToString());
    }

    [Fact]
    public void TestCellConvertersGiveNullOnAnyUnmappedValue()
    {
        // Unlike the Motion converters, the TestCell converters return null for an unmapped value
        // instead of throwing.
        var reply = TestCellConverters.ToGrpc(new StatusModel());
        reply.InitList.HeatState = (TestCellGrpc.ResponseGetStatus.Types.Heat)99;

        Assert.Null(TestCellConverters.FromGrpc(reply));
        // A reply with no nested messages set also converts to null.
        Assert.Null(TestCellConverters.FromGrpc(new TestCellGrpc.ResponseGetStatus()));
        Assert.Null(TestCellConverters.ToGrpc(new StatusModel { SensorType = (SensorType)9 }));
    }

    [Fact]
    public void ReportResourcesHoldEveryStringAndTheLogo()
    {
        // Only static string properties are counted, so the byte-array logo is not part of the 38.
        var strings = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(property => property.PropertyType == typeof(string));

        Assert.Equal(38, strings.Count());
        Assert.All(strings, property => Assert.NotNull(property.GetValue(null)));
        Assert.Equal("Certificate of Calibration", Resources.CertificateTitle);
        Assert.Equal("KV at Calculated Temeperature (40.0 <C₁> for Jet Fuel / 100.0 <C₂> for Lubricants)", Resources.CalcKV);
        Assert.Equal("% Reading Δ", Resources.PercentDiffKV);
        Assert.Equal("", Resources.CertificateBottomText);
        // The first four bytes must match the start of the PNG signature, so the logo is held as
        // raw PNG bytes.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Resources.Cannon_logo_hi_res[..4]);
    }

    [Fact]
    public void AlmostEqualsAllowsOnlyTheEpsilon()
    {
        // 0.1 + 0.2 differs from 0.3 only in its last bits, well inside the default epsilon, while
        // a 0.0001 gap falls outside it; the third argument widens the tolerance, so a gap of 0.05
        // passes under 0.1.
        Assert.True(0.3.AlmostEquals(0.1 + 0.2));
        Assert.False(0.3.AlmostEquals(0.3001));
        Assert.True(1.0.AlmostEquals(1.05, 0.1));
        // Equal infinities must count as equal even though subtracting them gives NaN.
        Assert.True(double.PositiveInfinity.AlmostEquals(double.PositiveInfinity));
        Assert.True(0.3f.AlmostEquals(0.1f + 0.2f));
        Assert.False(0.3f.AlmostEquals(0.31f));
        Assert.True(float.NegativeInfinity.AlmostEquals(float.NegativeInfinity));
    }

    /// <summary>
    /// Shortens the fully qualified call to the motion status formatter that the round-trip test
    /// uses.
    /// </summary>
    private static string MotionStatusModelUtilities(MotionStatusModel status) =>
        ClientsShared.Motion.Models.Status.StatusModelUtilities.ToString(status);
}
