/*
 * Contracts for map generation: an algorithm builds a boolean grid and reports start and end
 * positions, and a mask turns an existing grid into a new one.
 */
using UnityEngine;

namespace TileWorld
{
    public interface IAlgorithms
    {
        bool[,] Generate(TileWorldConfiguration _config, out Vector3 _startPosition, out Vector3 _endPosition);
    }

    public interface IMaskBehaviour
    {
        bool[,] ApplyMask(bool[,] _map, TileWorldCreator _creator, TileWorldConfiguration _config);
    }
}
