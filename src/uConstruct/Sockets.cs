/*
 * Declares a callback that passes a boolean for a group's batched state.
 */
using uConstruct.Sockets;

namespace uConstruct
{
    public delegate void BatchedGroup(bool value);
}
