/*
 * Base for cell readers: returns the text unchanged, with T as CellType.
 */
using System;

namespace Bite.Extensions.CSV
{
    public abstract class CellValueReader<T> : ICellValueReader
    {
        public virtual object ReadValue(string value) => value;

        public Type CellType => typeof(T);
    }
}
