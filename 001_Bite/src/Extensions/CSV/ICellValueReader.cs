/*
 * Contract for turning a cell's text into a value of CellType.
 */
using System;

namespace Bite.Extensions.CSV
{
    public interface ICellValueReader
    {
        object ReadValue(string value);
        Type CellType { get; }

    }
}
