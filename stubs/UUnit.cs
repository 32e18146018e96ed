// Stand-in for the UUnit test framework: the declarations the game's test case builds against.
using System;

public class UUnitTestCase
{
}

[AttributeUsage(AttributeTargets.Method)]
public class UUnitTestAttribute : Attribute
{
}
