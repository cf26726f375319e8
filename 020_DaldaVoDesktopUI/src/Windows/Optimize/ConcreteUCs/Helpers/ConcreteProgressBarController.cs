/*
 * Drives a 0–100 progress bar and its percent label through an optimization run.
 * StartFirstCalculation resets everything and starts a 500 ms DispatcherTimer that moves a made-up
 * value along an S-shaped curve. The timer stops once a real report has arrived or the value
 * reaches 82. UpdateProgress then spreads the real progress over the span left above that made-up
 * value, and EndCalculation stops the timer.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.Helpers
{
    public class ConcreteProgressBarController
    {
        private ProgressBar _progressBar;
        private TextBlock _progressBarText;
        private DispatcherTimer _timer;
        private double _fakeProgress;
        private double _fakeTime = 1;
        private bool _isFirstCalculationDone;

        public ConcreteProgressBarController(ProgressBar progressBar, TextBlock progressBarText)
        {
            _progressBarText = progressBarText;
            _progressBar = progressBar;
            _progressBar.Minimum = 0;
            _progressBar.Maximum = 100;
            _progressBar.Value = 0;
            _progressBarText.Text = "0%";

            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromMilliseconds(500);
            _timer.Tick += Timer_Tick;
        }

        public void StartFirstCalculation()
        {
            _isFirstCalculationDone = false;
            _fakeProgress = 0;
            _fakeTime = 1;
            SetFakeDisplayeValue(_fakeProgress);
            _timer.Start();
        }

        public void UpdateProgress(double currentCalculation, double totalCalculations)
        {
            // Reports of 1 or less are ignored, so the made-up progress keeps running until a
            // second step is reported.
            if (currentCalculation > 1)
            {
                _isFirstCalculationDone = true;
                // The real fraction fills the rest of the bar; with the made-up value at 30 and 5
                // of 10 done, 0.5 × 70 + 30 = 65.
                var value = Math.Round((currentCalculation / totalCalculations) * (100 - _fakeProgress) + _fakeProgress);
                _progressBar.Value = value;
                _progressBarText.Text = $"{value}%";
            }
        }

        public void EndCalculation()
        {
            _timer.Stop();
        }

        private void Timer_Tick(object? sender, EventArgs e)
        {
            if (_fakeProgress < 82 && !_isFirstCalculationDone)
            {
                // A logistic curve rescaled to approach 85: at time 1 it gives 0, and at time 300
                // it gives floor((73.1 × 2 − 100) × 0.85) = 39.
                _fakeProgress = Math.Floor(((100 / (1 + Math.Pow(Math.E, (-(1 / 300d)) * _fakeTime))) * 2 - 100) * 0.85);
                SetFakeDisplayeValue(Math.Round(_fakeProgress));
                _fakeTime++;
            }
            else
            {
                _timer.Stop();
            }
        }

        private void SetFakeDisplayeValue(double value)
        {
            _progressBar.Value = value;
            _progressBarText.Text = $"{value}%";
        }
    }
}
