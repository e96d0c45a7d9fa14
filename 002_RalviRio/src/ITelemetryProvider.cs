/// <summary>
/// Returns telemetry as an untyped object.
/// </summary>
internal interface ITelemetryProvider
{
    object GetTelemetry();
}
