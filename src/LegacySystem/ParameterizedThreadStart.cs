/*
 * Thread entry delegate taking one object argument and returning nothing.
 */
namespace LegacySystem
{
	using System;
    public delegate void ParameterizedThreadStart(System.Object target);
}
