/*
 * Parameterless void callback type for getting a grade; carries no data.
 */
using Utlity;

namespace Entry.TestBase.Test05
{
    public delegate void Test050801EntryGetGrade();
}
