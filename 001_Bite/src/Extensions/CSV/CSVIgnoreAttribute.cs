/*
 * Marks a property that ToCsv and ModelsFromCsv leave out.
 */
using System;

namespace Bite.Extensions.CSV
{
    public class CSVIgnoreAttribute : Attribute
    {
        
    }
}
