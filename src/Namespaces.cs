// Namespaces that files import and use nothing from.
namespace DataModels
{
}

namespace ZentaBex
{
}

namespace CalraVio
{
}

namespace GameProcessCore
{
}

namespace UI.Achievement
{
}
