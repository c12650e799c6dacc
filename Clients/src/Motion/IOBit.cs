/*
 * Holds one numbered I/O bit, and fills its enabled flag and its direction by testing that bit's
 * position in the two status words passed to PopulateUsing.
 */
namespace Clients.Motion;

using ClientsShared.Motion.Models;

public class IOBit
{
    public const int MaxKMotionIO = 64;

    public IOBit(MotionBits number)
    {
        this.Number = number;
    }

    public DirectionBit Direction { get; set; }

    public bool IsEnabled { get; set; }

    public MotionBits Number { get; }

    public void PopulateUsing(int statusBitStates, int statusBitDirection)
    {
        this.IsEnabled = this.IsBitSet(statusBitStates, (int)this.Number);
        // A set bit in the direction word means Output and a clear bit means Input.
        this.Direction = this.IsBitSet(statusBitDirection, (int)this.Number) ? DirectionBit.Output : DirectionBit.Input;
    }

    private bool IsBitSet(int number, int bitPosition)
    {
        return (number & (1 << bitPosition)) != 0;
    }
}
