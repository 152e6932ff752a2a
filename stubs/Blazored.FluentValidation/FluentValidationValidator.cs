// Stand-in for the Blazored.FluentValidation package (not served by any registry):
// FluentValidationValidator, runs the model's registered FluentValidation IValidator<T> into the
// cascading EditContext (whole model on submit, one field on change).
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

public class FluentValidationValidator : ComponentBase, IDisposable
{
    private EditContext? _editContext;
    private ValidationMessageStore? _messages;

    [CascadingParameter] public EditContext? CurrentEditContext { get; set; }
    [Inject] public IServiceProvider ServiceProvider { get; set; } = default!;

    /// <summary>
    /// Ignored here: validators come only from the service provider, while the package scans
    /// assemblies for them unless this is set.
    /// </summary>
    [Parameter] public bool DisableAssemblyScanning { get; set; }

    protected override void OnParametersSet()
    {
        if (CurrentEditContext is null)
            throw new InvalidOperationException($"{nameof(FluentValidationValidator)} must be placed inside an EditForm.");
        if (ReferenceEquals(CurrentEditContext, _editContext))
            return;

        Unsubscribe();
        _editContext = CurrentEditContext;
        _messages = new ValidationMessageStore(_editContext);
        _editContext.OnValidationRequested += OnValidationRequested;
        _editContext.OnFieldChanged += OnFieldChanged;
    }

    private void OnValidationRequested(object? sender, ValidationRequestedEventArgs e)
    {
        var model = _editContext!.Model;
        _messages!.Clear();
        foreach (var error in Validate(model))
            _messages.Add(new FieldIdentifier(model, error.PropertyName), error.ErrorMessage);
        _editContext.NotifyValidationStateChanged();
    }

    private void OnFieldChanged(object? sender, FieldChangedEventArgs e)
    {
        var model = _editContext!.Model;
        var field = e.FieldIdentifier;
        _messages!.Clear(field);
        foreach (var error in Validate(model))
        {
            // Keyed on the root model, so a nested path like Address.Street never matches a field
            // here; the package resolves it to the owning object.
            var errorField = new FieldIdentifier(model, error.PropertyName);
            if (errorField.Equals(field))
                _messages.Add(errorField, error.ErrorMessage);
        }
        _editContext.NotifyValidationStateChanged();
    }

    private IEnumerable<global::FluentValidation.Results.ValidationFailure> Validate(object model)
    {
        var validatorType = typeof(IValidator<>).MakeGenericType(model.GetType());
        var validator = ServiceProvider.GetService(validatorType) as IValidator
            ?? throw new InvalidOperationException($"No {validatorType} is registered.");
        return validator.Validate(new ValidationContext<object>(model)).Errors;
    }

    private void Unsubscribe()
    {
        if (_editContext is null)
            return;
        _editContext.OnValidationRequested -= OnValidationRequested;
        _editContext.OnFieldChanged -= OnFieldChanged;
        _messages?.Clear();
        _editContext = null;
    }

    public void Dispose() => Unsubscribe();
}
