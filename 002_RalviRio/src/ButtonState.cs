/// <summary>
/// Names the visual or interaction states a button can be drawn in, with Normal as the zero
/// default.
/// </summary>
internal enum ButtonState
{
    Normal,
    Pressed,
    Tracking,
    Disabled,
    Checked,
}
