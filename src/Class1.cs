/*
 * Declares an empty public class in the Consign namespace, with no members.
 */
namespace Consign
{
    public class Class1
    { 
    }
}
