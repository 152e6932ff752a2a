/*
 * Drives an injected ICreditorModelBuilder through a minimal build of accounting account and
 * active state. Builder must be assigned first, because the steps dereference it with no null
 * check.
 */
using MyApp.Application.Features.CompteFeatures.Projections;

namespace MyApp.Creditors.StdFormPlugin.Builders;

public class CreditorModelDirector
{
    private ICreditorModelBuilder? builder;

    public ICreditorModelBuilder Builder
    {
        set { builder = value; }
    }

    public void BuildMinimal(CompteMinimalRes conCompta, bool actiu)
    {
        builder!.AssignaDadesComptables(conCompta);
        builder!.AssignaEstat(actiu);
    }

    public void BuildMinimal()
    {
    }
}
