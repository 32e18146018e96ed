/*
 * Declares a UUnit test case with one attribute-marked test method whose body is empty.
 */
using UnityEngine;

public class TestUUnit : UUnitTestCase
{
    CUSTOM_MISSION_RESTRICT_TYPE restrict;
	
	[UUnitTestAttribute]
	public void Test()
	{
		
	}
}
