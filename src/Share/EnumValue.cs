/*
 * Global enum naming trail, table and ball, and parameterless share callback delegates in the
 * Share namespace.
 */
using UnityEngine;

public enum type
{
	trail,
	table,
	ball,
}

namespace Share
{
	public delegate void ShareFunction();

	public delegate void ShareFunction<T>();
}
