/// <summary>
/// The callback shape for code that is handed a YandexAppMetricaConfig to act on.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
