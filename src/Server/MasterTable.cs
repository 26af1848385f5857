// Namespace named by "using Server.MasterTable;" (Friends, GuardianAngels); nothing from it is used.
namespace Server.MasterTable
{
}
