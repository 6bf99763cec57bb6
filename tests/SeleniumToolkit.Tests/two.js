Selenium.prototype.doStepTwo = function() {};
