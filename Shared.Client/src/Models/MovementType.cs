/*
 * Declares five movement kinds, each pinned to an explicit integer value.
 */
namespace Shared.Client.Models
{
    public enum MovementType
    {
        /// <summary>
        /// Hatchery is zero, so it is the enum's default value.
        /// </summary>
        Hatchery = 0,
        In = 1,
        Out = 2,
        Between = 3,
        Production = 4,
    }
}
