/*
 * Team-level archer brain that adds nothing to BrainFlagBase.
 */
namespace Welvavex.Logic.Role.Brain
{
    public class BrainFlagArcher : BrainFlagBase
    {
    }
}
