/*
 * An empty class marked serializable, so Unity can store it in fields.
 */
using System;

[Serializable]
public class CustomEvent
{
}
