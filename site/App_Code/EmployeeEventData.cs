/// <summary>Employee data; Policy_Config only creates one.</summary>
public class EmployeeEventData
{
}
