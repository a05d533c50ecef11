namespace Pod
{
  /// <summary>
  /// The pod's driving input, read by Thruster from its own object.
  /// </summary>
  public interface IPodInput
  {
    float PowerInput { get; }
    float TurnInput { get; }
    float RotationXInput { get; }
    float RotationZInput { get; }
    bool Overdrive { get; }
  }
}
