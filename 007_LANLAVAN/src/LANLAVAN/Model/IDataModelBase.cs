/*
 * Contract for models exposing one parameterless Action method that returns a bool.
 */
using System;

namespace LANLAVAN.Model
{
    public interface IDataModelBase
    {
        bool Action();
    }
}
