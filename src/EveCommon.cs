// Namespace named by "using EveCommon;" (GatewayNetClient); nothing from it is used.
namespace EveCommon
{
}
